/*
 * Fetches one card's prices from the current game version's price URL and turns them into display
 * strings. PriceClient returns a PlayerPriceResponse in every case, including failures. The
 * PriceData, LivePrices and FifaAppPrices classes mirror the JSON path data.live.fifa_app. The
 * display methods fall back to placeholder text when any level of that path is missing.
 */
using System;
using System.Net.Http;
using System.Threading.Tasks;
using Common;
using Newtonsoft.Json;
using Xamarin;

namespace PriceService
{
	public static class PriceClient
	{
		/// <summary>
		/// The prices of one card from the version's PlayerPricesUrl ({0} is the card's id). On
		/// failure the response has no Data.
		/// </summary>
		public static async Task<PlayerPriceResponse> GetPlayerPrice(int playerId)
		{
			try
			{
				using (var client = new HttpClient())
				{
					// A bare HttpClient without the site's cookies; Constants.HttpTimeout is taken
					// as seconds.
					client.Timeout = TimeSpan.FromSeconds(Constants.HttpTimeout);
					string json = await client.GetStringAsync(string.Format(ConfigurationManager.CurrentGameVersion.PlayerPricesUrl, playerId));
					// A JSON null body becomes an empty response, so callers never get null.
					return JsonConvert.DeserializeObject<PlayerPriceResponse>(json) ?? new PlayerPriceResponse();
				}
			}
			catch (Exception ex)
			{
				Insights.Report(ex, "playerId", playerId.ToString());
				return new PlayerPriceResponse();
			}
		}
	}

	public class PlayerPriceResponse
	{
		[JsonProperty("data")]
		public PriceData Data { get; set; }

		/// <summary>
		/// Null when data, live or fifa_app is absent; each display method then passes 0.
		/// </summary>
		FifaAppPrices Prices { get { return Data == null || Data.Live == null ? null : Data.Live.FifaApp; } }

		public string GetPlayStationBandMinDisplay() { return Display(Prices == null ? 0 : Prices.PSBandMin); }
		public string GetPlayStationBandMaxDisplay() { return Display(Prices == null ? 0 : Prices.PSBandMax); }
		public string GetXboxBandMinDisplay() { return Display(Prices == null ? 0 : Prices.XBBandMin); }
		public string GetXboxBandMaxDisplay() { return Display(Prices == null ? 0 : Prices.XBBandMax); }

		static string Display(int price)
		{
			// Zero or negative prices show as ???, and so does a missing price block, since it
			// reads as 0. Only positive prices reach Humanize.GetIntCommaDisplay.
			return price > 0 ? Humanize.GetIntCommaDisplay(price) : "???";
		}
	}

	public class PriceData
	{
		[JsonProperty("live")]
		public LivePrices Live { get; set; }
	}

	public class LivePrices
	{
		[JsonProperty("fifa_app")]
		public FifaAppPrices FifaApp { get; set; }
	}

	public class FifaAppPrices
	{
		[JsonProperty("ps_lowest_price")]
		public int PSLowestPrice { get; set; }

		[JsonProperty("xb_lowest_price")]
		public int XBLowestPrice { get; set; }

		[JsonProperty("ps_band_min")]
		public int PSBandMin { get; set; }

		[JsonProperty("ps_band_max")]
		public int PSBandMax { get; set; }

		[JsonProperty("xb_band_min")]
		public int XBBandMin { get; set; }

		[JsonProperty("xb_band_max")]
		public int XBBandMax { get; set; }
	}
}
