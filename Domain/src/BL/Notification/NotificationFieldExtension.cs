/*
 * Shows an in-app alert for a push message only when the message is non-blank, the user permits
 * notifications and the app is active. DeletionPushNotificationField runs even when no
 * AlertNotification handler is attached.
 */
namespace Domain.BL.Notification
{
    using Core.Extensions;

    public static class NotificationFieldExtension
    {
        public static void OnAlertNotification(this INotificationField instance, string message)
        {
            if (message.IsNullOrWhiteSpace()) return;
            if (!GameRegistry.UserOption.IsPermitNotification) return;
            if (! Resolver.AppliInfo.IsActive) return;
            instance.AlertNotification?.Invoke(message);
            instance.DeletionPushNotificationField();
        }
    }
}
