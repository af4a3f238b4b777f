/*
 * Posts a report about an object to the site with DataManager's client and reduces the outcome to
 * a single bool.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using Xamarin;

namespace Common
{
	public static class ReportService
	{
		/// <summary>
		/// Reports a comment or a squad; true when the server accepted the report.
		/// </summary>
		public static async Task<bool> Save(int reportType, string comment, int contentTypeId, int objectId)
		{
			try
			{
				CookieContainer cookies;
				using (HttpClient client = DataManager.GetClient(out cookies))
				{
					var form = new FormUrlEncodedContent(new Dictionary<string, string>
					{
						{ "report_type", reportType.ToString() },
						{ "comment", comment ?? string.Empty },
						{ "content_type_id", contentTypeId.ToString() },
						{ "object_id", objectId.ToString() }
					});
					HttpResponseMessage httpResponse = await client.PostAsync(App.REPORT_URL, form);
					// The status must be a success and the body must be JSON true. The && skips
					// reading the body on a failed status. A body that can't be read as a boolean
					// throws and ends in the catch, which also gives false.
					return httpResponse.IsSuccessStatusCode && await httpResponse.ReadApiJson<bool>();
				}
			}
			catch (Exception ex)
			{
				Insights.Report(ex);
				return false;
			}
		}
	}
}
