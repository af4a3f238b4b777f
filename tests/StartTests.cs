/*
 * Drives an installed device by text commands through a first launch: splash, terms, player list
 * with help overlay, and side menu; then relaunches it to check that terms and help stay
 * dismissed.
 */
using Xunit;

namespace Tests
{
	public class StartTests
	{
		[Fact]
		public void SplashTermsThenPlayersAndTheSideMenu()
		{
			var device = AppDevice.Install();
			Assert.Contains("ivStartSplashImage [image: SplashAlvenix]", device.Start());
			Assert.Contains("Button #btnTermsAgree \"I Agree\"", device.Run("wait 2600"));

			var players = device.Run("tap btnTermsAgree");
			Assert.Contains("== Player List ==", players);
			Assert.Contains("[1] Marco Velasquez | Real Montaro | Borvia | 90 | ST", players);
			Assert.Contains("ImageView #helpImage [image: help]", players);
			device.Run("tap helpLayout");
			var menu = device.Run("drawer");
			Assert.Contains("[0] Anonymous | Not Signed In", menu);
			Assert.Contains("[1] Sign In", menu);
			Assert.Contains("== About ==", device.Run("item left_drawer 10"));
			Assert.Contains("browser: http://www.appmaker.example/terms", device.Run("tap TermsAndDisclaimer"));

			// Relaunching the same device after agreeing and tapping help must show the player
			// list without either screen.
			device.Start();
			var again = device.Run("wait 1200");
			Assert.Contains("== Player List ==", again);
			Assert.DoesNotContain("btnTermsAgree", again);
			Assert.DoesNotContain("helpImage", again);
		}
	}
}
