/*
 * Scope of maintenance. None means normal operation and All means full maintenance. Web and Charge
 * limit maintenance to web content or to purchases.
 */
namespace Domain.BL.Maintenance
{
    public enum MaintenanceStatus
    {
        /// <summary>
        /// OK.
        /// </summary>
        None = 0,

        /// <summary>
        /// Under maintenance.
        /// </summary>
        All = 1,

        /// <summary>
        /// Web Under maintenance.
        /// </summary>
        Web = 2,

        /// <summary>
        /// Chrge Under maintenance.
        /// </summary>
        Charge = 3,
    }
}
