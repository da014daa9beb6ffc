/*
 * Holds the full footer configuration: a list of per-button settings and a visibility flag for the
 * whole bar, and it can be enumerated directly as its buttons. ComparerTo finds the stored button
 * with the same Order as the one given and reports whether any field differs, including the action
 * fields that FooterButtonSetting.CompareToImages leaves out.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Core.Json;
using Newtonsoft.Json;

namespace Domain.BL.Footer
{
    /// <summary>
    /// Without JsonObject, Newtonsoft would treat this IEnumerable as a JSON array; with it, the
    /// footer and visible_flag keys are kept as an object.
    /// </summary>
    [JsonObject]
    public class FooterButtonSettings : IEnumerable<FooterButtonSetting>
    {
        [JsonProperty("footer")]
        public List<FooterButtonSetting> Information { get; set; }

        [JsonProperty("visible_flag")]
        [JsonConverter(typeof(FlagJsonConverter))]
        public bool Visible { get; set; } = true;

        /// <summary>
        /// Returns true when something differs, the opposite of CompareToImages.
        /// </summary>
        public bool ComparerTo(FooterButtonSetting comparison)
        {
            bool result;
            try
            {
                // Single throws when no stored button, or more than one, has this Order.
                var instance = Information.Where(x => x.Order == comparison.Order).Single();
                result = instance.Enabled.Equals(comparison.Enabled);
                // Each check returns true at the first field that differs; for example, matching
                // images with a different url stop at the Url check.
                if (result == false) return true;

                result = instance.FooterButtonImage.ImageFileName.Equals(comparison.FooterButtonImage.ImageFileName);
                if (result == false) return true;

                result = instance.FooterButtonImage.LastModify.Equals(comparison.FooterButtonImage.LastModify);
                if (result == false) return true;

                result = instance.FooterActiveButtonImage.ImageFileName.Equals(comparison.FooterActiveButtonImage.ImageFileName);
                if (result == false) return true;

                result = instance.FooterActiveButtonImage.LastModify.Equals(comparison.FooterActiveButtonImage.LastModify);
                if (result == false) return true;

                result = instance.FooterInActiveButtonImage.ImageFileName.Equals(comparison.FooterInActiveButtonImage.ImageFileName);
                if (result == false) return true;

                result = instance.FooterInActiveButtonImage.LastModify.Equals(comparison.FooterInActiveButtonImage.LastModify);
                if (result == false) return true;

                result = instance.FooterButtonAction.ActionType.Equals(comparison.FooterButtonAction.ActionType);
                if (result == false) return true;

                result = instance.FooterButtonAction.Url.Equals(comparison.FooterButtonAction.Url);
                if (result == false) return true;

                result = instance.FooterButtonAction.CallbackScript.Equals(comparison.FooterButtonAction.CallbackScript);
                if (result == false) return true;
            }
            catch(Exception e)
            {
                throw e;
            }

            // Reached only when all ten compared fields match.
            return false;
        }

        public IEnumerator<FooterButtonSetting> GetEnumerator()
        {
            // Enumerates Information directly, so a null list, as when the "footer" key is absent,
            // throws here.
            return Information.GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return Information.GetEnumerator();
        }
    }
}
