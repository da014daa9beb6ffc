/*
 * Sends the push device token to the server when the current player is a member with an SNS id and
 * the token differs from the one last stored.
 */
namespace Domain.BL.Notification.Remote
{
    using System.Threading.Tasks;
    using Core.Extensions;
    using Domain.BL.Error;

    public class DeviceTokenRegistrationService
    {
        public static bool NeedsRegisterToken()
        {
            if (GameRegistry.Player == null) return false;
            if (!GameRegistry.Player.IsMember) return false;
            return ! GameRegistry.Player.SnsId.IsNullOrWhiteSpace();
        }

        public async Task Register(string token)
        {
            if (!NeedsRegisterToken()) return;
            if (token.IsNullOrWhiteSpace()) return;
            try
            {
                var preference = await GameRegistry.GetNotificationPreferencesAsync();
                // An unchanged token ends here, before any request.
                if (preference.DeviceToken == token) return;

                if (! await new DeviceTokenRepository().Register(token)) return;

                // The token is stored only after the server confirms, so a rejected or failed
                // registration is retried on the next call.
                preference.DeviceToken = token;
                await GameRegistry.SaveNotificationPreferencesAsync(preference);
            }
            catch (System.Exception ex)
            {
                // Errors go to ErrorHandler and are not rethrown, so callers never see a failed
                // registration.
                ErrorHandler.Handle(ex);
            }
        }
    }
}
