/*
 * Registers a device token with a push service by posting empty bodies to two registration
 * endpoints in turn.
 */
using System;
using System.Net;
using System.Net.Http;

using ModernHttpClient;
using Xamarin;

namespace Common
{
    public static class PushService
    {
        /// <summary>
        /// The method is declared async void, so callers cannot await its completion; failures
        /// surface only through Insights.Report.
        /// </summary>
        public async static void Register (string deviceID)
        {
            CookieContainer cookies = new CookieContainer ();
            var httpClient = new HttpClient (new NativeMessageHandler (false, false, cookies));
            var content = new StringContent ("");
            try {
                await httpClient.PostAsync (new System.Uri ("http://push.service.example/service/register_device/?type=android&token=" + deviceID), content);
                // HttpClient does not throw on non-success status codes, so this second post still
                // runs after an error response to the first.
                await httpClient.PostAsync (new System.Uri ("http://push.service.example/android/register_device/?type=android&token=" + deviceID), new StringContent (""));
            } catch (Exception ex) {
                Insights.Report (ex);
            }
        }

    }
}
