/*
 * Handles caught exceptions: Handle tags the exception with the player's SNS id, logs the whole
 * chain of exceptions and reports the error. Anything these steps throw is swallowed, so a failure
 * while reporting does not reach the caller.
 */
using System;
using System.Text;
using Domain.AppliReport;

namespace Domain.BL.Error
{
    public static class ErrorHandler
    {
        public static void Handle(Exception e)
        {
            // A null e already fails at the Data access and is absorbed by the empty catch.
            try
            {
                e.Data["SnsId"] = $"{GameRegistry.Player.SnsId}";

                var log = BuildLog(e);
                Resolver.Logging.Error("CAUGHT ERROR", log);

                AppliReportService.NotifyError(e);
            }
            catch
            {
            }
        }

        private static string BuildLog(Exception e)
        {
            if (e == null)
            {
                throw new ArgumentNullException(nameof(e));
            }

            var builder = new StringBuilder();

            var ex = e;
            // A do-while loop is safe here because e was checked above; it appends e first and
            // then each inner exception in turn.
            do
            {
                builder.AppendLine(ex.ToString());
                ex = ex.InnerException;
            } while (ex != null);

            return builder.ToString();
        }
    }
}
