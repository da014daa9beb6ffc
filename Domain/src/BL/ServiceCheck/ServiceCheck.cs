/*
 * Holds the status and message read from the service-check JSON. IsDisplayMessage is true for
 * maintenance or termination, and for a warning only when Message is non-empty. IsWillExit is true
 * only for maintenance or termination.
 */
using Newtonsoft.Json;

namespace Domain.BL.ServiceCheck
{
    /// <summary>
    /// 管理画面からのメンテナンスモード開始・中断を行えるモデル
    /// </summary>
    public class ServiceCheck
    {

        [JsonProperty("status")]
        public ServiceCheckStatus Status { get; set; }

        [JsonProperty("message")]
        public string Message { get; set; }

		public bool IsDisplayMessage
		{
			get
			{
				return Status == ServiceCheckStatus.UnderMaintenance || (Status == ServiceCheckStatus.Warning && !string.IsNullOrEmpty(Message)) || Status == ServiceCheckStatus.ServiceTerminated;
			}
		}

		public bool IsWillExit
		{
			get
			{
				return Status == ServiceCheckStatus.UnderMaintenance || Status == ServiceCheckStatus.ServiceTerminated;
			}
		}
    }
}
