/*
 * Exception type with a default-message constructor and one that takes a message.
 */
namespace Domain.BL.Notification.Remote
{
    using System;

    class PushNotificationNotInitializedException : Exception
    {
        public PushNotificationNotInitializedException()
        {
        }

        public PushNotificationNotInitializedException(string message) : base(message)
        {
        }
    }
}
