namespace Domain.BL.AppliVersion
{
    public enum VersionUpdateMode
    {
        /// <summary>
        /// Forcing.
        /// </summary>
        Force = 1,

        /// <summary>
        /// Optional.
        /// </summary>
        Optional = 2,

        /// <summary>
        /// No update.
        /// </summary>
        NoUpdate = 99,
    }
}
