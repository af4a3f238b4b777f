/*
 * Holds a club's Id and Name as protobuf fields 1 and 2, and builds the crest image address from
 * the current game version's base URL, e.g. Id 42 gives base + "42.png".
 */
using System;
using ProtoBuf;
using Newtonsoft.Json;

namespace Common
{
	[ProtoContract]
	public class Club
	{
		[ProtoMember(1)]
		public Int32 Id { get; set; }

		[ProtoMember(2)]
		public String Name { get; set; }

		public String CrestUrl { get { return ConfigurationManager.CurrentGameVersion.ClubCrestBaseUrl + Id + ".png"; } }
	}
}
