/*
 * Maps one comment record from JSON. With OptIn, only the attributed properties are read or
 * written, each under its snake_case key. Parent and ModeratedBy are nullable, so a JSON null
 * leaves them null, while missing non-nullable fields stay 0 or false.
 */
using System;
using ProtoBuf;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Common
{
	[JsonObject(MemberSerialization.OptIn)]
	public class Comment
	{
		[JsonProperty("id")]
		public Int32 Id { get; set; }

		[JsonProperty("parent")]
		public Int32? Parent { get; set; }

		[JsonProperty("spam")]
		public Boolean Spam { get; set; }

		[JsonProperty("deleted")]
		public Boolean Deleted { get; set; }

		[JsonProperty("vote_sum")]
		public Int32 VoteSum { get; set; }

		[JsonProperty("object_id")]
		public Int32 ObjectId { get; set; }

		[JsonProperty("content")]
		public String Content { get; set; }

		[JsonProperty("moderated")]
		public Boolean Moderated { get; set; }

		[JsonProperty("user")]
		public Int32 User { get; set; }

		[JsonProperty("content_type")]
		public Int32 ContentType { get; set; }

		[JsonProperty("moderated_by")]
		public Int32? ModeratedBy { get; set; }

		[JsonProperty("indent")]
		public Int32 Indent { get; set; }
	}
}
