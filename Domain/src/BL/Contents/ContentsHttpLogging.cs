/*
 * Builds and posts a debug log request, using SetParam calls that chain and then SendRequest.
 */
using System.Threading.Tasks;

using Domain.BL.Api.Contents;
using Core.Net;

namespace Domain.BL.Contents
{
    public class ContentsHttpLogging
    {
        public async Task SendRequest()
        {
            condition.Parameters.Add("sns_id", GameRegistry.Player.SnsId);
            var client = new HttpClientProvider(condition);
            await client.Post().RequestAsStringAsync();
        }

        public ContentsHttpLogging SetParam<T>(string key, T param)
        {
            // A null param is added as a null value.
            condition.Parameters.Add(key, param?.ToString());
            return this;
        }

        /// <summary>
        /// Built when the object is created, so the SNS id in the query is the one current at that
        /// moment; each instance has its own parameters.
        /// </summary>
        private Api.GameHttpCondition condition = ContentsHttpConditionFactory.Create($"debug_appli/check_log?access_sns_id={GameRegistry.Player.SnsId}");
    }
}
