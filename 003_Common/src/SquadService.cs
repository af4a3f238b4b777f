using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Xamarin;

namespace Common
{
	public static class SquadService
	{
		public enum SaveResponse { Success, Error }

		/// <summary>
		/// A user's saved squads from the version's UserSquadUrl ({0} is the username), served as
		/// a bare array of {pk, fields}; an empty list when they can't be loaded.
		/// </summary>
		public static async Task<List<Squad>> GetSquads(string username)
		{
			try
			{
				CookieContainer cookies;
				using (var client = DataManager.GetClient(out cookies))
				{
					string json = await client.GetStringAsync(string.Format(ConfigurationManager.CurrentGameVersion.UserSquadUrl, Uri.EscapeDataString(username)));
					return JsonConvert.DeserializeObject<List<Squad>>(json) ?? new List<Squad>();
				}
			}
			catch (Exception ex)
			{
				Insights.Report(ex, "username", username);
				return new List<Squad>();
			}
		}

		/// <summary>
		/// Saves the squad for the signed-in user: its name, the formation's slug and, for slots 1
		/// to 11, the player's id and position.
		/// </summary>
		public static async Task<SaveResponse> Save(Squad squad)
		{
			var form = new Dictionary<string, string>
			{
				{ "name", squad.Name ?? string.Empty },
				{ "formation", squad.Formation.Slug }
			};
			int n = 1;
			foreach (var slot in Squad.GetFieldSlotEnumerable())
			{
				var fieldPlayer = squad.Field[slot];
				form.Add("field_" + n + "_player", fieldPlayer.Player == null ? string.Empty : fieldPlayer.Player.Id.ToString());
				form.Add("field_" + n + "_position", fieldPlayer.Position ?? string.Empty);
				n++;
			}

			try
			{
				CookieContainer cookies;
				using (HttpClient client = DataManager.GetClient(out cookies))
				{
					HttpResponseMessage httpResponse = await client.PostAsync(App.SQUAD_SAVE_URL, new FormUrlEncodedContent(form));
					var response = await httpResponse.ReadApiJson<AlvenixJsonResponse>();
					return response != null && response.Type == AlvenixJsonResponse.ResponseTypes.Success && httpResponse.IsSuccessStatusCode ? SaveResponse.Success : SaveResponse.Error;
				}
			}
			catch (Exception ex)
			{
				Insights.Report(ex);
				return SaveResponse.Error;
			}
		}
	}
}
