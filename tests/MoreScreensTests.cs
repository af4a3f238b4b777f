/*
 * Drives the app through Device for the pack opener, news, tax calculator, help and a
 * configuration update. Open takes a fresh install past the terms and first-run help and then
 * picks a drawer entry by index, so each number here depends on the drawer's order. ServePicture
 * copies the app's own icon into TestServer.Files at a given relative path, so the server has a
 * real image to send there.
 */
using System.IO;
using System.Linq;
using Xunit;

namespace Tests
{
	public class MoreScreensTests
	{
		static DeviceStandIn.Device Open(int entry)
		{
			var device = AppDevice.Started();
			device.Run("drawer");
			device.Run("item left_drawer " + entry);
			return device;
		}

		/// <summary>Puts a picture at the path in the server's folder.</summary>
		static void ServePicture(params string[] path)
		{
			// Path.Combine of the parts builds the nested path, for example images/news/totw12.png
			// under Files. The folder is created first because File.Copy does not create it.
			var file = Path.Combine(TestServer.Files, Path.Combine(path));
			Directory.CreateDirectory(Path.GetDirectoryName(file));
			// Overwrite is on, so a picture left by an earlier test does not make the copy throw.
			File.Copy(Path.Combine(System.AppContext.BaseDirectory, "Resources", "drawable", "icon.png"), file, true);
		}

		[Fact]
		public void PackOpenerDrawsTwelvePlayers()
		{
			var device = Open(7);
			var pack = device.Run("tap OpenButton");
			// Items are numbered from [0], so [11] without [12] means exactly twelve players.
			Assert.Contains("[11] ", pack);
			Assert.DoesNotContain("[12] ", pack);
			Assert.Contains("== Player Info ==", device.Run("item main_list 0"));
			device.Run("back");
			device.Run("back");
			Assert.Contains("ListView #main_list", device.Run("shake"));
		}

		[Fact]
		public void NewsListsTheFeedAndOpensItsLinks()
		{
			ServePicture("images", "news", "totw12.png");
			var device = Open(6);
			// Before the acknowledgement layout is tapped, only its image shows; the feed appears
			// after the tap.
			Assert.Contains("ImageView #AckImageView [image: ack]", device.Run("screen"));
			device.Run("tap newsDialogLayout");
			var news = device.Run("screen");
			Assert.Contains("[0] Team of the Week 12 revealed | by Editor |", news);
			Assert.Contains("[image: http://images.squadbase.example/news/totw12.png]", news);
			Assert.Contains("browser: http://www.newssite.example/posts/draft-tips", device.Run("item newsListView 2"));
			// With the server failing, a refresh replaces the list with one notice row, and
			// tapping that row opens no browser.
			TestServer.Site.Failing = true;
			var failed = device.Run("refresh NewsListSwipeLayout");
			Assert.Contains("[0] Loading News failed, swipe down to try again", failed);
			Assert.DoesNotContain("[1]", failed);
			Assert.DoesNotContain("browser:", device.Run("item newsListView 0"));
		}

		[Fact]
		public void TaxCalculatorSplitsAPrice()
		{
			var device = Open(8);
			var split = device.Run("type resultInputValue 10000");
			// A price of 10,000 splits into 9,500 for the seller and 500 withheld, which is 5%.
			// 10,526 is the sell price whose 95% comes back to about 10,000 (10,526 × 0.95 ≈
			// 9,999.7).
			Assert.Contains("#resultYouGet \"9,500\"", split);
			Assert.Contains("#resultEAGets \"500\"", split);
			Assert.Contains("#resultSellFor \"10,526\"", split);
			// Empty input shows ???, while a lone minus sign shows 0, so the two cases are handled
			// separately.
			Assert.Contains("#resultYouGet \"???\"", device.Run("type resultInputValue "));
			Assert.Contains("#resultYouGet \"0\"", device.Run("type resultInputValue -"));
			device.Run("type resultInputValue 700");
			// Clear resets the outputs to 0, not to ???.
			Assert.Contains("#resultSellFor \"0\"", device.Run("tap resultClear"));
		}

		[Fact]
		public void HelpAndSupportOpensTheSupportSite()
		{
			var device = Open(9);
			Assert.Contains("== Help & Support ==", device.Run("screen"));
			Assert.Contains("browser: http://www.appmaker.example/support", device.Run("tap SupportLink"));
		}

		[Fact]
		public void TheRunningAppTakesANewConfigurationAndRegistersForPush()
		{
			// This is only a fresh install. RunInNewProcess starts the app in a child process with
			// HOME set to the same folder.
			AppDevice.Install();
			var files = TestServer.Files;
			var config = File.ReadAllText(Path.Combine(files, "configuration.json"));
			ServePicture("files", "fut15", "level-left-gold.png");
			// Raises the revision from 1 to 3 and lists one image file, so the running app sees a
			// newer configuration with art to fetch. The finally block restores the file for later
			// tests.
			File.WriteAllText(Path.Combine(files, "configuration.json"), config.Replace("\"Revision\": 1", "\"Revision\": 3")
				.Replace("\"AdditionalFiles\": []", "\"AdditionalFiles\": [{\"Name\": \"level-left-gold.png\", \"Type\": \"Image\", \"Version\": \"fut15\", \"Checksum\": \"3\"}]"));
			try {
				// Runs until the update toast shows, sending extra waits for at most a minute.
				var run = AppDevice.RunInNewProcess("toast: An update has been released", "wait 2600", "tap btnTermsAgree", "tap helpLayout");
				Assert.Contains("toast: An update has been released", run);
				var art = Path.Combine(AppData.Home, "Documents", "Alvenix", "Cache", "images", "fut15", "level-left-gold.png");
				Assert.True(File.Exists(art));
				// The card row must show the art from the app's cache path, which proves the file
				// was fetched and used.
				Assert.Contains("[10] Emil Rask | Northbridge FC | Dunmark | 80 | CM | [image: character] | [image: " + art + "]", run);

				// The android_id file in Documents holds the device id that push registrations end
				// with. Two registrations are expected for this one device.
				var device = File.ReadAllText(Path.Combine(AppData.Home, "Documents", "android_id"));
				Assert.Equal(2, TestServer.Site.PushRegistrations.Count(r => r.EndsWith("token=" + device)));
			} finally {
				File.WriteAllText(Path.Combine(files, "configuration.json"), config);
			}
		}
	}
}
