namespace Common
{
	/// <summary>
	/// The site's addresses. APP_URL's host is the domain of the sessionid cookie.
	/// </summary>
	public static class App
	{
		public const string APP_URL = "http://www.alvenix.com/";
		public const string API_URL = APP_URL + "api/";
		public const string LOGIN_URL = APP_URL + "accounts/login/";
		public const string VOTE_URL = API_URL + "votes/vote/";
		public const string COMMENT_URL = API_URL + "comments/save/";
		public const string REPORT_URL = API_URL + "reports/save/";
		public const string SQUAD_SAVE_URL = API_URL + "squads/save/";
	}
}
