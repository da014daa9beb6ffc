/*
 * Holds the deserialized settings for one footer button and picks the image it shows. An enabled
 * button uses the active image when that image has a file name, and a disabled button uses the
 * inactive one. Both fall back to the base image. GetDisplayImageFileName returns the chosen name,
 * and GetDisplayImageUrl resolves it against the contents URL and adds the matching update stamp
 * as resource_updated_at. CompareToImages reports whether two settings show the same images.
 */
using System;
using Core.Extensions;
using Core.Json;
using Newtonsoft.Json;

namespace Domain.BL.Footer
{
    public class FooterButtonSetting
    {
        /// <summary>
        /// FooterButtonSettings.ComparerTo matches buttons by this value, so it must be unique
        /// within a footer.
        /// </summary>
        [JsonProperty("sort_number")]
        public int Order { get; set; }

        [JsonProperty("enable_flag")]
        [JsonConverter(typeof(FlagJsonConverter))]
        public bool Enabled { get; set; }

        /// <summary>
        /// Defaults to visible when the JSON omits the flag, while Enabled defaults to false.
        /// </summary>
        [JsonProperty("visible_flag")]
        [JsonConverter(typeof(FlagJsonConverter))]
        public bool Visible { get; set; } = true;

        /// <summary>
        /// Base image, used whenever the image for the current state has no file name.
        /// </summary>
        [JsonProperty("image")]
        public ButtonImage FooterButtonImage { get; set; }

        [JsonProperty("active_image")]
        public ButtonImage FooterActiveButtonImage { get; set; }

        [JsonProperty("inactive_image")]
        public ButtonImage FooterInActiveButtonImage { get; set; }

        [JsonProperty("action")]
        public ButtonAction FooterButtonAction { get; set; }

        /// <summary>
        /// All three image objects must be set; a missing image object throws
        /// NullReferenceException here.
        /// </summary>
        public string GetDisplayImageFileName()
        {
            if (this.Enabled)
            {
                // A name that is only whitespace counts as absent, so "  " falls back to the base
                // image.
                if (!string.IsNullOrWhiteSpace(this.FooterActiveButtonImage.ImageFileName))
                {
                    return this.FooterActiveButtonImage.ImageFileName;
                }

                return this.FooterButtonImage.ImageFileName;
            }

            if (!string.IsNullOrWhiteSpace(this.FooterInActiveButtonImage.ImageFileName))
            {
                return this.FooterInActiveButtonImage.ImageFileName;
            }

            return this.FooterButtonImage.ImageFileName;
        }

        public Uri GetDisplayImageUrl()
        {
            if (Enabled)
            {
                if (!string.IsNullOrWhiteSpace(FooterActiveButtonImage.ImageFileName) &&
                    !string.IsNullOrWhiteSpace(FooterActiveButtonImage.ImageFileName))
                    return new Uri(Resolver.AppConfig.ContentsUrl, FooterActiveButtonImage.ImageFileName)
                        .AddQueryParameter("resource_updated_at", FooterActiveButtonImage.LastModify);

                // The base image's own LastModify goes with it, so the stamp always belongs to the
                // chosen file.
                return new Uri(Resolver.AppConfig.ContentsUrl, FooterButtonImage.ImageFileName)
                    .AddQueryParameter("resource_updated_at", FooterButtonImage.LastModify);
            }
            else
            {
                if (!string.IsNullOrWhiteSpace(FooterInActiveButtonImage.ImageFileName) &&
                    !string.IsNullOrWhiteSpace(FooterInActiveButtonImage.ImageFileName))
                    return new Uri(Resolver.AppConfig.ContentsUrl, FooterInActiveButtonImage.ImageFileName)
                        .AddQueryParameter("resource_updated_at", FooterInActiveButtonImage.LastModify);

                return new Uri(Resolver.AppConfig.ContentsUrl, FooterButtonImage.ImageFileName)
                    .AddQueryParameter("resource_updated_at", FooterButtonImage.LastModify);
            }
        }

        /// <summary>
        /// Compares Enabled and the file name and update stamp of all three images, stopping at the
        /// first mismatch; the action is not compared. string.Equals is case-sensitive and throws
        /// if a field or image on this side is null.
        /// </summary>
        public bool CompareToImages(FooterButtonSetting comparison)
        {
            bool result;
            try
            {
                result = Enabled.Equals(comparison.Enabled);
                if (result == false) return false;

                result = FooterButtonImage.ImageFileName.Equals(comparison.FooterButtonImage.ImageFileName);
                if (result == false) return false;

                result = FooterButtonImage.LastModify.Equals(comparison.FooterButtonImage.LastModify);
                if (result == false) return false;

                result = FooterActiveButtonImage.ImageFileName.Equals(comparison.FooterActiveButtonImage.ImageFileName);
                if (result == false) return false;

                result = FooterActiveButtonImage.LastModify.Equals(comparison.FooterActiveButtonImage.LastModify);
                if (result == false) return false;

                result = FooterInActiveButtonImage.ImageFileName.Equals(comparison.FooterInActiveButtonImage.ImageFileName);
                if (result == false) return false;

                result = FooterInActiveButtonImage.LastModify.Equals(comparison.FooterInActiveButtonImage.LastModify);
                if (result == false) return false;
            }
            catch (Exception e)
            {
                throw e;
            }

            return true;
        }
    }
}
