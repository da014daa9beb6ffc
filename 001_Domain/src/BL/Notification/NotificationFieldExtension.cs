namespace Domain.BL.Notification
{
    using Core.Extensions;

    public static class NotificationFieldExtension
    {
        public static void OnAlertNotification(this INotificationField instanse, string message)
        {
            if (message.IsNullOrWhiteSpace()) return;
            if (!GameRegistry.UserOption.IsPermitNotification) return;
            if (! Resolver.AppliInfo.IsActive) return;
            instanse.AlertNotification?.Invoke(message);
            instanse.DeletionPushNotificationField();
        }
    }
}
