/*
 * Popup ids from pop_up_id, kept in a queue so they can be taken in server order; the queue is
 * empty when the field is absent.
 */
namespace Domain.BL.Notice
{
    using System.Collections.Generic;
    using Newtonsoft.Json;

    public class PopupList
    {
        [JsonProperty("pop_up_id")]
        public Queue<int> PopupIdList { get; set; } = new Queue<int>();
    }
}
