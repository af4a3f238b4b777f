/*
 * Reads and saves votes on content identified by a content type id and an object id, then shows
 * the server's reply as a dialog. Save returns the parsed reply, or a local info reply when no
 * user is loaded. HandleResponse (UIKit) or HandleResponseAndroid then displays that reply.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;

using UIKit;

using Android.App;
using Android.Content;

using Newtonsoft.Json;
using Xamarin;

namespace Common
{
	public static class VoteService
	{
		/// <summary>
		/// Save posts this numeric value as the direction field.
		/// </summary>
		public enum Directions : int
		{
			Up = 0,
			Down = 1
		}

		public static async Task<int> GetVoteSum(int contentTypeId, int objectId)
		{
			try
			{
				CookieContainer cookies;
				using (var client = DataManager.GetClient(out cookies))
				{
					string response = await client.GetStringAsync(App.API_URL + "votes/sum/?content_type_id=" + contentTypeId + "&object_id=" + objectId);
					// The body must be a bare integer. A parse or network failure also returns 0,
					// which callers cannot tell apart from a real sum of zero.
					return int.Parse(response);
				}
			}
			catch (Exception ex)
			{
				Insights.Report(ex);
				return 0;
			}
		}

		public static async Task<AlvenixJsonResponse> Save(int contentTypeId, int objectId, Directions direction)
		{
			// Checks CurrentUser rather than SessionId, so a login whose profile fetch failed
			// cannot vote.
			if (UserService.CurrentUser == null)
				return new AlvenixJsonResponse("info", "Please log in if you wish to vote.");

			var values = new Dictionary<string, string>()
			{
				{ "content_type_id", contentTypeId.ToString() },
				{ "object_id", objectId.ToString() },
				{ "direction", ((int)direction).ToString() }
			};

			try
			{
				CookieContainer cookies;
				using (HttpClient client = DataManager.GetClient(out cookies))
				{
					FormUrlEncodedContent content = new FormUrlEncodedContent(values);
					HttpResponseMessage httpResponse = await client.PostAsync(App.VOTE_URL, content);
					return await httpResponse.ReadApiJson<AlvenixJsonResponse>();
				}
			}
			catch (Exception ex)
			{
				Insights.Report(ex);
				// Returns null on failure, so callers must handle a missing reply.
				return null;
			}
		}

		public static void HandleResponse(AlvenixJsonResponse response)
		{
			// Reply types other than these three show nothing.
			if (response.Type == AlvenixJsonResponse.ResponseTypes.Error)
			{
				UIAlertView alertView = new UIAlertView("Error", response.Message, null, "OK");
				alertView.Show();
			}
			else if (response.Type == AlvenixJsonResponse.ResponseTypes.Info)
			{
				UIAlertView alertView = new UIAlertView("Info", response.Message, null, "OK");
				alertView.Show();
			}
			else if (response.Type == AlvenixJsonResponse.ResponseTypes.Success)
			{
				UIAlertView alertView = new UIAlertView("Success", response.Message, null, "OK");
				alertView.Show();
			}
		}

		public static void HandleResponseAndroid(Activity activity, AlvenixJsonResponse response)
		{
			string title = string.Empty;

			// A null reply still shows a dialog, with no title and an empty message. Only a null
			// activity shows nothing.
			if (response != null)
			{
				if (response.Type == AlvenixJsonResponse.ResponseTypes.Error)
				{
					title = "Error";
				}
				else if (response.Type == AlvenixJsonResponse.ResponseTypes.Info)
				{
					title = "Info";
				}
				else if (response.Type == AlvenixJsonResponse.ResponseTypes.Success)
				{
					title = "Success";
				}
			}

			if (activity != null)
			{
				// Posting to the UI thread lets callers invoke this from any thread.
				activity.RunOnUiThread(() =>
					{
						AlertDialog.Builder alertDialogBuilder = new AlertDialog.Builder(activity).
							SetMessage(response != null ? response.Message : string.Empty).
							SetPositiveButton("OK", (sender, args) => { return; }).
							SetTitle(title);

						alertDialogBuilder.Create();
						alertDialogBuilder.Show();
					});
			}
		}
	}
}
