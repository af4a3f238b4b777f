/*
 * Holds a nation's id, name, player count and gold for protobuf serialization, and derives the
 * flag image address from the current game version's base URL.
 */
using System.Net.Http;
using Newtonsoft.Json;
using ProtoBuf;
using System.Diagnostics;
namespace Common
{
	[ProtoContract()]
	public class Nation
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)] private int id;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)] private string name;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)] private int playerCount;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)] private int golds;
		/// <summary>
		/// The ProtoMember numbers 1 to 4 identify fields on the wire and must stay stable.
		/// </summary>
		[ProtoMember(1)] public int Id {
			get {
				return this.id;
			}
			set {
				this.id = value;
			}
		}
		[ProtoMember(2)] public string Name {
			get {
				return this.name;
			}
			set {
				this.name = value;
			}
		}
		[ProtoMember(3)] public int PlayerCount {
			get {
				return this.playerCount;
			}
			set {
				this.playerCount = value;
			}
		}
		[ProtoMember(4)] public int Golds {
			get {
				return this.golds;
			}
			set {
				this.golds = value;
			}
		}
		/// <summary>
		/// This value is not serialized and is computed on each read, so id 7 gives the base URL
		/// followed by "7.png".
		/// </summary>
		public string FlagUrl {
			get {
				return ConfigurationManager.CurrentGameVersion.NationFlagBaseUrl + this.Id + ".png";
			}
		}
	}
}
