/*
 * Carries the Adjust event token, price and currency for one purchase event; the constructor
 * defaults the currency to "JPY".
 */
namespace Domain.BL.Ad
{
    public class AdProductInfo
    {
        public string TokenId { get; set; } = "";
        public double Price { get; set; }
        public string CountryCode { get; set; }

        public AdProductInfo(string tokenId, double price, string countryCode = "JPY")
        {
            this.TokenId = tokenId;
            this.Price = price;
            this.CountryCode = countryCode;
        }
    }
}
