using System;
using Core.Extensions;
using Core.Net;
using Domain;
using Domain.BL.Ad;
using Domain.BL.Api;
using Domain.BL.Error;
using Newtonsoft.Json.Linq;

namespace Service.Droid.Ad
{
    /// <summary>
    /// The VLink id and code of this terminal. Until they are fetched, the id is the terminal's
    /// identifier key and the code is empty.
    /// </summary>
    public class VLinkService : IVLinkService
    {
        string vid;
        string accd;

        /// <summary>
        /// Fetches and keeps the VLink id and code for the identifier key; a failure is reported and
        /// keeps what was there.
        /// </summary>
        public async void AccessVLinkAPI()
        {
            try
            {
                var condition = new GameHttpCondition(new Uri(AppSettings.VolAdUrlString));
                condition.Parameters.Add("terminal_key", App.IdentifierKey);
                var result = JObject.Parse(await new HttpClientProvider(condition).Get().RequestAsStringAsync());
                vid = (string)result["vid"];
                accd = (string)result["accd"];
            }
            catch (Exception e)
            {
                ErrorHandler.Handle(e);
            }
        }

        /// <summary>
        /// Android has no unique-id API; the VLink id serves as the unique id.
        /// </summary>
        public void AccessGetUniqueIdAPI()
        {
        }

        public void AccessGetUniqueID()
        {
        }

        public void DeleteVLinkData()
        {
            vid = null;
            accd = null;
        }

        public string GetVIDForTerminalKey(VidType type = VidType.Default)
        {
            return type == VidType.UniqueId ? UniqueID() : App.IdentifierKey;
        }

        public string GetVIDForIdentifierKey()
        {
            return App.IdentifierKey;
        }

        public string GetVIDForVlinkKey()
        {
            return UniqueID();
        }

        public string GetVIDForAdjust()
        {
            return UniqueID();
        }

        public string UniqueID()
        {
            return vid.IsNullOrWhiteSpace() ? App.IdentifierKey : vid;
        }

        public string VLinkAccd()
        {
            return accd ?? string.Empty;
        }
    }
}
