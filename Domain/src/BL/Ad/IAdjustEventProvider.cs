/*
 * Contract for adding key/value callback parameters to an event object.
 * IServiceResolver.CreateAdjustEventProvider creates one for each token id.
 */
namespace Domain.BL.Ad
{
    public interface IAdjustEventProvider
    {
        void AddCallBack(string key, string value);
    }
}
