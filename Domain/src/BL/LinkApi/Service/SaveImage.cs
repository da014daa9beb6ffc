/*
 * Downloads the image at the given url and passes its bytes to
 * Resolver.ImageSave.SaveImageToStorage, reporting Success once both have finished.
 */
namespace Domain.BL.LinkApi.Service
{
    using System.Threading.Tasks;
    using System.Net.Http;

    using Domain.BL.LinkApi;

    class SaveImage : ILinkApiService
    {
        public async Task<ILinkApiResponse> ExecuteAsync(string url)
        {
            return await Task.Factory.StartNew<LinkApiResponse>(() =>
            {
                // The download runs synchronously on the StartNew worker, so a network or save
                // failure faults the returned task and LinkApiController turns it into an error
                // response.
                this.DownloadImage(url);
                return new LinkApiResponse
                {
                    Status = LinkApiStatusCode.Success
                };
            });
        }

        public void DownloadImage(string url)
        {
            using var client = new HttpClient();
            // .Result blocks this worker until the bytes arrive; a failure surfaces wrapped in an
            // AggregateException.
            var image = client.GetByteArrayAsync(url).Result;
            Resolver.ImageSave.SaveImageToStorage(image);
        }
    }
}
