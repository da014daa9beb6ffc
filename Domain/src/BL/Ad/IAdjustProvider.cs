/*
 * Platform contract for ad-measurement tracking. It takes an app token, tracks events by id or by
 * AdProductInfo, and receives opened URLs and app resume and sleep notices.
 */
using System;

namespace Domain.BL.Ad
{
    public interface IAdjustProvider
    {
        void Initialize(string appToken);
        
        void TrackEvent(string id);
        void TrackEvent(AdProductInfo info);

        void AppWillOpenUrl(Uri uri);
        
        void OnResume();
        void OnSleep();
    }
}
