using System.Net.Http;
using System.Threading.Tasks;
using Newtonsoft.Json;

namespace Common
{
	public static class ApiExtensions
	{
		/// <summary>
		/// Reads the body as JSON whatever the status code: error replies carry
		/// {"type": "error", "message": ...} too.
		/// </summary>
		public static async Task<T> ReadApiJson<T>(this HttpResponseMessage response)
		{
			return JsonConvert.DeserializeObject<T>(await response.Content.ReadAsStringAsync());
		}
	}
}
