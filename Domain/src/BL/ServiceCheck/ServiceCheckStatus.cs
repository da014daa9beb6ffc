/*
 * Service check outcomes 0 to 4. ServiceCheckMessage supplies default text only for
 * UnderMaintenance and ServiceTerminated. Warning announces that the service will end.
 */
namespace Domain.BL.ServiceCheck
{
    public enum ServiceCheckStatus
    {
        /// <summary>
        /// Normal.
        /// </summary>
        OnService = 0,

        /// <summary>
        /// Parameter error.
        /// </summary>
        ParameterError = 1,

        /// <summary>
        /// Under maintenance.
        /// </summary>
        UnderMaintenance = 2,

        /// <summary>
        /// 終了予告
        /// </summary>
        Warning = 3,

        /// <summary>
        /// サービス終了
        /// </summary>
        ServiceTerminated = 4
    }
}
