/*
 * Holds the login session as static state and wraps the account endpoints. LogIn posts the
 * credentials, stores the session cookie value in SessionId, loads CurrentUser and raises
 * UserLoggedIn; LogOut clears both and raises UserLoggedOut. GetProfile and GetUsername read user
 * data, and GetUsername uses a per-process cache that LogIn also fills. Failures are reported to
 * Insights and returned as result values rather than thrown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;

using Newtonsoft.Json;
using Xamarin;

namespace Common
{
	public static class UserService
	{
		public enum LoginResponses { Success, IncorrectUsernameOrPassword, Error, AlreadyLoggedIn }
		public enum LogOutResponses { AlreadyLoggedOut, Success }

		public static string SessionId { get; private set; }
		/// <summary>
		/// Depends only on SessionId, so it can be true while CurrentUser is null after a failed
		/// profile fetch.
		/// </summary>
		public static bool IsLoggedIn { get { return SessionId != null; } }
		public static event EventHandler<EventArgs> UserLoggedIn;
		public static event EventHandler<EventArgs> UserLoggedOut;
		public static User CurrentUser { get; private set; }

		public static void OnUserLoggedIn(EventArgs e)
		{
			// Copying the delegate first means a handler removed between the check and the call
			// cannot cause a null invocation. The sender is null because the class is static.
			EventHandler<EventArgs> eventHandler = UserLoggedIn;
			if (eventHandler != null)
				eventHandler(null, e);
		}

		public static void OnUserLoggedOut(EventArgs e)
		{
			EventHandler<EventArgs> eventHandler = UserLoggedOut;
			if (eventHandler != null)
				eventHandler(null, e);
		}

		public static async Task<LogOutResponses> LogOut()
		{
			try
			{
				CookieContainer cookies;
				using (HttpClient client = DataManager.GetClient(out cookies))
				{
					HttpResponseMessage response = await client.GetAsync(App.APP_URL + "logout/?sessionid=" + SessionId);
					// The session is dropped whatever status the server returns. Only an exception
					// leaves SessionId set, and it yields AlreadyLoggedOut.
					SessionId = null;
					CurrentUser = null;
					OnUserLoggedOut(EventArgs.Empty);

					return LogOutResponses.Success;
				}
			}
			catch (Exception ex)
			{
				Insights.Report(ex);
				return LogOutResponses.AlreadyLoggedOut;
			}
		}
		public static async Task<LoginResponses> LogIn(string username, string password)
		{
			LoginResponses response;
			try
			{
				CookieContainer cookies;
				using (HttpClient client = DataManager.GetClient(out cookies))
				{
					FormUrlEncodedContent content = new FormUrlEncodedContent(new Dictionary<string, string>()
					{
						{ "username", username },
						{ "password", password }
					});

					HttpResponseMessage httpResponse = await client.PostAsync(App.LOGIN_URL, content);
					// A redirect means the login was accepted, while 200 means the login page came
					// back, which is treated as wrong credentials. This depends on the client not
					// following the redirect itself.
					if (httpResponse.StatusCode == HttpStatusCode.Redirect)
					{
						IEnumerable<string> list = (from Cookie c in cookies.GetCookies(new Uri(App.APP_URL)) where c.ToString().Contains("sessionid") select c.ToString());

						string sessionid = null;
						foreach (string str in list)
						{
							if (!string.IsNullOrEmpty(str.Trim()))
							{
								// Skips the ten characters of the sessionid= prefix. If several
								// cookies match, the last non-empty one wins.
								sessionid = str.Substring(10);
							}
						}

						if (sessionid == null) { sessionid = list.FirstOrDefault(); }

						SessionId = sessionid;
						response = LoginResponses.Success;

						// A failed profile fetch still counts as Success and still raises
						// UserLoggedIn. CurrentUser is not updated if the fetch or the parse
						// throws.
						try
						{
							string json = await client.GetStringAsync(App.API_URL + "users/profile/" + username);
							CurrentUser = JsonConvert.DeserializeObject<User>(json);

							Insights.Identify(CurrentUser.Id.ToString(),
								Insights.Traits.Name, CurrentUser.Username
							);

							// Set rather than added, so a second login or an id already cached by
							// GetUsername keeps the cache current without an error.
							IdUsernameCache[CurrentUser.Id] = CurrentUser.Username;
						}
						catch (Exception ex)
						{
							Insights.Report(ex);
						}

						OnUserLoggedIn(EventArgs.Empty);
					}
					else if (httpResponse.StatusCode == HttpStatusCode.OK)
					{
						response = LoginResponses.IncorrectUsernameOrPassword;
					}
					else
					{
						response = LoginResponses.Error;
					}
				}
			}
			catch (Exception ex)
			{
				Insights.Report(ex);
				response = LoginResponses.Error;
			}

			return response;
		}

		public static async Task<User> GetProfile(string username)
		{
			try
			{
				CookieContainer cookies;
				using (HttpClient client = DataManager.GetClient(out cookies))
				{
					return JsonConvert.DeserializeObject<User>(await client.GetStringAsync(App.API_URL + "users/profile/" + username));
				}
			}
			catch (Exception ex)
			{
				Insights.Report(ex, "username", username);
				return null;
			}
		}

		static Dictionary<int, string> IdUsernameCache = new Dictionary<int, string>();

		public static async Task<string> GetUsername(int id)
		{
			string username;
			// Only successful lookups are cached, so a failed lookup returns null and is tried
			// again on the next call.
			if (IdUsernameCache.TryGetValue(id, out username))
			{
				return username;
			}

			try
			{
				CookieContainer cookies;
				using (HttpClient client = DataManager.GetClient(out cookies))
				{
					IdUsernameResponse response = JsonConvert.DeserializeObject<IdUsernameResponse>(await client.GetStringAsync(App.API_URL + "users/username/?id=" + id));
					username = response.Username;
					IdUsernameCache[id] = username;
					return username;
				}
			}
			catch (Exception ex)
			{
				Insights.Report(ex, "id", id.ToString());
				return null;
			}
		}

		class IdUsernameResponse
		{
			[JsonProperty("username")]
			public string Username { get; private set; }
		}
	}
}
