/*
 * Fetches one URL with HttpClient and, only on a success status, writes the body into a PCLStorage
 * file, reporting the outcome as a DownloadResultStatus.
 */
using System;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using PCLStorage;

namespace Core.Net
{
    public enum DownloadResultStatus
    {
        Success,
        NotFound,
        Error,
    }

    /// <summary>
    /// Downloads a file into a folder, replacing a file of the same name.
    /// </summary>
    public class DownloadClient
    {
        public async Task<DownloadResultStatus> DownloadFile(Uri uri, IFolder folder, string fileName)
        {
            try
            {
                var response = await new HttpClient().GetAsync(uri);
                // Checked before the general success test, so a 404 is told apart from other
                // failures.
                if (response.StatusCode == HttpStatusCode.NotFound)
                {
                    return DownloadResultStatus.NotFound;
                }

                if (!response.IsSuccessStatusCode)
                {
                    return DownloadResultStatus.Error;
                }

                // The file is created only after the status checks, so a failed request leaves an
                // existing file of that name untouched.
                var file = await folder.CreateFileAsync(fileName, CreationCollisionOption.ReplaceExisting);
                using (var stream = await file.OpenAsync(PCLStorage.FileAccess.ReadAndWrite))
                {
                    await response.Content.CopyToAsync(stream);
                }

                return DownloadResultStatus.Success;
            }
            catch (HttpRequestException)
            {
                // Only HttpRequestException maps to Error; timeouts (TaskCanceledException) and
                // storage errors still reach the caller.
                return DownloadResultStatus.Error;
            }
        }
    }
}
