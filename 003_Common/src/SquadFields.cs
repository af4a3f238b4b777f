/*
 * Holds the fields of one squad as read from JSON by Newtonsoft.Json, with each property bound to
 * a snake_case key by its JsonProperty attribute. Setters are private, so values come only from
 * deserialization (Json.NET writes non-public setters on attributed properties) and stay fixed
 * afterwards. Slots 1 to 11 each pair a position string with a player id, matched by the number in
 * their keys.
 */
using Newtonsoft.Json;

namespace Common
{
    public class SquadFields
    {
        /// <summary>
        /// Plain int counters get 0 when their key is absent, while a JSON null here makes Json.NET
        /// throw, unlike the int? fields.
        /// </summary>
        [JsonProperty("comment_sum")]
        public int CommentSum { get; private set; }

        [JsonProperty("formation")]
        public string Formation { get; private set; }

        /// <summary>
        /// Nullable, so a null or missing user key deserializes to null instead of failing.
        /// </summary>
        [JsonProperty("user")]
        public int? User { get; private set; }

        [JsonProperty("up_votes")]
        public int UpVotes { get; private set; }

        [JsonProperty("name")]
        public string Name { get; private set; }

        /// <summary>
        /// Kept as a string, not a date type, so callers parse it themselves.
        /// </summary>
        [JsonProperty("created")]
        public string Created { get; private set; }

        [JsonProperty("vote_sum")]
        public int VoteSum { get; private set; }

        /// <summary>
        /// field_N_position and field_N_player with the same N describe one slot, giving eleven
        /// slots from field_1 to field_11.
        /// </summary>
        [JsonProperty("field_1_position")]
        public string Field1Position { get; private set; }

        [JsonProperty("field_2_position")]
        public string Field2Position { get; private set; }

        [JsonProperty("field_3_position")]
        public string Field3Position { get; private set; }

        [JsonProperty("field_4_position")]
        public string Field4Position { get; private set; }

        [JsonProperty("field_5_position")]
        public string Field5Position { get; private set; }

        [JsonProperty("field_6_position")]
        public string Field6Position { get; private set; }

        [JsonProperty("field_7_position")]
        public string Field7Position { get; private set; }

        [JsonProperty("field_8_position")]
        public string Field8Position { get; private set; }

        [JsonProperty("field_9_position")]
        public string Field9Position { get; private set; }

        [JsonProperty("field_10_position")]
        public string Field10Position { get; private set; }

        [JsonProperty("field_11_position")]
        public string Field11Position { get; private set; }

        /// <summary>
        /// Nullable, so an empty slot sent as null or left out reads as null, not 0.
        /// </summary>
        [JsonProperty("field_1_player")]
        public int? Field1Player { get; private set; }

        [JsonProperty("field_2_player")]
        public int? Field2Player { get; private set; }

        [JsonProperty("field_3_player")]
        public int? Field3Player { get; private set; }

        [JsonProperty("field_4_player")]
        public int? Field4Player { get; private set; }

        [JsonProperty("field_5_player")]
        public int? Field5Player { get; private set; }

        [JsonProperty("field_6_player")]
        public int? Field6Player { get; private set; }

        [JsonProperty("field_7_player")]
        public int? Field7Player { get; private set; }

        [JsonProperty("field_8_player")]
        public int? Field8Player { get; private set; }

        [JsonProperty("field_9_player")]
        public int? Field9Player { get; private set; }

        [JsonProperty("field_10_player")]
        public int? Field10Player { get; private set; }

        [JsonProperty("field_11_player")]
        public int? Field11Player { get; private set; }
    }
}
