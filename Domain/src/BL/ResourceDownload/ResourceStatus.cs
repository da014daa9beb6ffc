/*
 * Resource state. Download is 0; FileNotFound and TryStreaming take 1 and 2 by position.
 */
namespace Domain.BL.ResourceDownload
{
    public enum ResourceStatus
    {
        Download = 0,
        FileNotFound,
        TryStreaming,
    }
}
