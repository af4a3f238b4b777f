/*
 * Carries a league's Id and Name as a protobuf-net contract, fields 1 and 2.
 */
using ProtoBuf;

namespace Common
{
	[ProtoContract]
	public class League
	{

		public League() { }

		[ProtoMember(1)]
		public int Id { get; set; }
		[ProtoMember(2)]
		public string Name { get; set; }
	}
}
