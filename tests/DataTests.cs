/*
 * Checks the data layer directly in the test process: the bundled configuration and both
 * databases, player image mappings, formation links, FileManager saves and pack generation. Tests
 * that read players call AppData.Load first; it starts loading only once per process and then
 * waits for the DatabaseLoaded event, so these tests can run in any order.
 */
using System.Linq;
using Common;
using Xunit;

namespace Tests
{
	public class DataTests
	{
		[Fact]
		public void LoadsConfigurationAndBothDatabases()
		{
			AppData.Load();

			Assert.Equal("fut15", ConfigurationManager.CurrentGameVersion.Id);
			var players = DataManager.Players;
			Assert.Contains(players, p => p.Rating >= 80);
			Assert.Contains(players, p => p.Rating < 80);
			// Players must already be sorted by descending rating. OrderByDescending keeps the
			// order of equal ratings, so ties pass, but any player placed above a higher-rated one
			// changes the Id order.
			Assert.Equal(players.OrderByDescending(p => p.Rating).Select(p => p.Id), players.Select(p => p.Id));
			Assert.True(AppData.BottomLoadedRaised);
			// A card must exist for a player rated between 65 and 79 inclusive, not only for the
			// 80+ players.
			Assert.NotNull(Packs.GetPlayerCard(players.First(p => p.Rating < 80 && p.Rating > 64).Id));
			// Normalization strips the umlaut, which is how the search for "mull" in PlayersTests
			// finds Müller.
			Assert.Equal("Muller", DataManager.Players.Single(p => p.LastName == "Müller").NormalizedLastName);
		}

		[Fact]
		public void PlayerTakesTheFirstImageMappingThatFits()
		{
			AppData.Load();
			// Each id is expected to resolve to a different mapping. The first fitting mapping
			// wins, so reordering the mappings can change these names.
			Assert.Equal("if-gold", DataManager.GetPlayerByID(7).LevelImageName);
			Assert.Equal("rare-gold", DataManager.GetPlayerByID(1).LevelImageName);
			Assert.Equal("silver", DataManager.GetPlayerByID(26).LevelImageName);
		}

		[Fact]
		public void EveryFormationsLinksGoBothWays()
		{
			// Builds each subclass of Formation in the assembly through its parameterless
			// constructor. Whenever slot A lists slot B, B's list must contain A, so a link counts
			// from both ends.
			foreach (var type in typeof(Formation).Assembly.GetTypes().Where(t => t.IsSubclassOf(typeof(Formation)))) {
				var links = ((Formation)System.Activator.CreateInstance(type)).Links;
				foreach (var link in links)
					foreach (var other in link.Value)
						Assert.True(links[other].Contains(link.Key), type.Name + ": " + other + " does not link " + link.Key);
			}
		}

		[Fact]
		public void SavedFilesReplaceWhatWasThere()
		{
			// The longer text is written first, so a save that does not truncate would leave its
			// tail after the shorter one. The é also checks that the encoding round-trips.
			FileManager.SetFileText("note.txt", "a longer note");
			FileManager.SetFileText("note.txt", "né");
			Assert.Equal("né", FileManager.GetFileText("note.txt"));
			var path = System.IO.Path.Combine(FileManager.FileCachePath, "note.bin");
			// Same check for raw bytes: three bytes, then one byte, and exactly one byte must
			// remain.
			FileManager.SaveFile(path, new byte[] { 1, 2, 3 });
			FileManager.SaveFile(path, new byte[] { 4 });
			Assert.Equal(new byte[] { 4 }, System.IO.File.ReadAllBytes(path));
		}

		[Fact]
		public void GeneratedPackHoldsTwelveDistinctPlayersBestTierFirst()
		{
			AppData.Load();
			// Twenty packs are checked because generation is random and a single pack could pass
			// by chance.
			for (int i = 0; i < 20; i++) {
				var pack = Packs.GeneratePack();

				Assert.Equal(12, pack.Distinct().Count());
				// Tier 3 is any card with a RevisionType, tier 2 is a rare card rated 75 or more,
				// and tier 1 is the rest; for example, a rare 80 with no revision is tier 2.
				var tiers = pack.Select(p => !string.IsNullOrEmpty(p.RevisionType) ? 3 : p.Rare && p.Rating > 74 ? 2 : 1).ToList();
				Assert.Equal(tiers.OrderByDescending(t => t), tiers);
				Assert.True(pack.Count(p => p.Rare && p.Rating > 74) >= 3);
				// Within one tier, ratings must not rise, so the order is tier first and then
				// rating descending.
				for (int j = 1; j < pack.Count; j++)
					if (tiers[j] == tiers[j - 1])
						Assert.True(pack[j - 1].Rating >= pack[j].Rating);
			}
		}
	}
}
