/*
 * Alert saying that an already purchased item is being applied. The constructor builds the text
 * once, from the product title and the charge id when one is given.
 */
using Domain.BL.Charge;

namespace Domain.Config.Message
{
    public class ConfirmRestartChargeMessage : IAlertMessage
    {
        public string Title { get { return string.Empty; } }

        public string Accept { get { return "OK"; } }

        public string Message { get; } = "購入済みのアイテムを反映します。";

        /// <summary>
        /// "購入済みのアイテムを反映します。\n[製品名]\n(購入ID:XXXXXXXXXXXXXXXX)"
        /// というメッセージを出す
        /// </summary>
        public ConfirmRestartChargeMessage(string chargeId, Product product)
        {
            // Appends a line break, the product title in brackets and another line break. A null
            // product throws here.
            Message = Message + string.Format("{0}[{1}]{2}", System.Environment.NewLine, product.Title, System.Environment.NewLine);
            // A null, empty or whitespace id is skipped, so the message then ends with the
            // trailing line break.
            if (!string.IsNullOrWhiteSpace(chargeId))
            {
                Message = Message + string.Format("(購入ID:{0})", chargeId); 
            }
        }
    }
}
