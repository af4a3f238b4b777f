/*
 * Pulls the session ID value out of a cookie string.
 */
using System.Text.RegularExpressions;

namespace Common
{
    public class SessionIDExtractor
    {
        public SessionIDExtractor()
        {
        }

        public static string Extract(string cookieString)
        {
            // Captures everything after "sessionid=" up to the next semicolon; for example, "a=1;
            // sessionid=abc; b=2" gives "abc". When there is no match, the method returns null.
            Regex sessionFinder = new Regex("sessionid=([^;]+)");
            Match match = sessionFinder.Match(cookieString);

            if (match.Success)
            {
                return (match.Groups[1].Value);
            }
            return null;
        }
    }
}
