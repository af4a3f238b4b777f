/*
 * Fetches and posts comments through the site's API with a client from DataManager. Both methods
 * catch every exception, report it to Insights and return a fallback value, so callers never see a
 * throw.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Xamarin;

namespace Common
{
	public static class CommentService
	{
		/// <summary>
		/// The comments on one object, in display order; an empty list when they can't be loaded.
		/// </summary>
		public static async Task<List<Comment>> GetComments(int objectId, int contentTypeId)
		{
			try
			{
				CookieContainer cookies;
				using (var client = DataManager.GetClient(out cookies))
				{
					// The object is named by its content type id and its object id together in the
					// query string.
					string json = await client.GetStringAsync(App.API_URL + "comments/?content_type_id=" + contentTypeId + "&object_id=" + objectId);
					// A JSON null body deserializes to null, so it is turned into an empty list
					// and callers never get null.
					return JsonConvert.DeserializeObject<List<Comment>>(json) ?? new List<Comment>();
				}
			}
			catch (Exception ex)
			{
				Insights.Report(ex);
				return new List<Comment>();
			}
		}

		public static async Task<AlvenixJsonResponse> Save(string content, int contentTypeId, int objectId)
		{
			// Checked before any request, so a signed-out user gets an info reply without touching
			// the network.
			if (UserService.CurrentUser == null)
				return new AlvenixJsonResponse("info", "Please log in if you wish to comment.");

			try
			{
				CookieContainer cookies;
				using (HttpClient client = DataManager.GetClient(out cookies))
				{
					var form = new FormUrlEncodedContent(new Dictionary<string, string>
					{
						{ "content", content },
						{ "content_type_id", contentTypeId.ToString() },
						{ "object_id", objectId.ToString() }
					});
					HttpResponseMessage httpResponse = await client.PostAsync(App.COMMENT_URL, form);
					// The body is parsed whatever the status code, so a rejected comment returns
					// the server's own message. A body that isn't JSON throws and ends in the
					// catch below.
					return await httpResponse.ReadApiJson<AlvenixJsonResponse>();
				}
			}
			catch (Exception ex)
			{
				Insights.Report(ex);
				return new AlvenixJsonResponse("error", "Your comment could not be saved, please try again.");
			}
		}
	}
}
