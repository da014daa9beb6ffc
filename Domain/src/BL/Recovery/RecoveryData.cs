/*
 * Maps the recovery-confirm response onto two properties: the numeric "confirm_status" becomes
 * Exists through a read-only converter, and "sns_id" is read through the Torritia id converter.
 * Exists defaults to true.
 */
using System;

using Domain.BL.Api;
using Domain.BL.Api.Torritia;

using Newtonsoft.Json;

namespace Domain.BL.Recovery
{
	public class RecoveryData
	{
		[JsonProperty("confirm_status")]
		[JsonConverter(typeof(RecoveryDataExistsJsonConverter))]
		public bool Exists { get; set; } = true;

		[JsonConverter(typeof(TorritiaSnsIdJsonConverter))]
		[JsonProperty("sns_id")]
		public string SnsId { get; set; } = string.Empty;
	}

	class RecoveryDataExistsJsonConverter : JsonConverter
	{
		public override bool CanConvert(Type objectType)
		{
			return objectType == typeof(int);
		}

		public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
		{
			// A status of 0 reads as true, and any other number, such as 1, reads as false.
			return Convert.ToInt32(reader.Value) == 0;
		}

		public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
		{
			throw new NotSupportedException();
		}

		public override bool CanWrite
		{
			get { return false; }
		}
	}
}
