/*
 * Parses a JSON reply with a type and a message: CreateFromJson reads the token's "type" and
 * "message" fields and passes them to the constructor, which maps the type text onto
 * ResponseTypes.
 */
using System; 



using Newtonsoft.Json.Linq;

namespace Common { 
	public class AlvenixJsonResponse {

		public enum ResponseTypes {
			Success,
			Error,
			Info
		}

		public AlvenixJsonResponse(string type, string message) {
			// Only exact lowercase "success", "error" or "info" match; any other string leaves
			// Type at the enum default, Success.
			switch (type) {
			case "success":
				this.Type = ResponseTypes.Success;
				break;
			case "error":
				this.Type = ResponseTypes.Error;
				break;
			case "info":
				this.Type = ResponseTypes.Info;
				break;
			}

			this.Message = message;
		}

		public ResponseTypes Type { get; private set; }
		public string Message { get; private set; }

		public static AlvenixJsonResponse CreateFromJson(JToken j) {
			return new AlvenixJsonResponse(
				(string)j ["type"],
				(string)j["message"]
			);
		}
	}
}
