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
			Assert.Equal(players.OrderByDescending(p => p.Rating).Select(p => p.Id), players.Select(p => p.Id));
			Assert.True(AppData.BottomLoadedRaised);
			Assert.NotNull(Packs.GetPlayerCard(players.First(p => p.Rating < 80 && p.Rating > 64).Id));
			Assert.Equal("Muller", DataManager.Players.Single(p => p.LastName == "Müller").NormalizedLastName);
		}

		[Fact]
		public void PlayerTakesTheFirstImageMappingThatFits()
		{
			AppData.Load();
			Assert.Equal("if-gold", DataManager.GetPlayerByID(7).LevelImageName);
			Assert.Equal("rare-gold", DataManager.GetPlayerByID(1).LevelImageName);
			Assert.Equal("silver", DataManager.GetPlayerByID(26).LevelImageName);
		}

		[Fact]
		public void GeneratedPackHoldsTwelveDistinctPlayersBestTierFirst()
		{
			AppData.Load();
			for (int i = 0; i < 20; i++) {
				var pack = Packs.GeneratePack();

				Assert.Equal(12, pack.Distinct().Count());
				var tiers = pack.Select(p => !string.IsNullOrEmpty(p.RevisionType) ? 3 : p.Rare && p.Rating > 74 ? 2 : 1).ToList();
				Assert.Equal(tiers.OrderByDescending(t => t), tiers);
				Assert.True(pack.Count(p => p.Rare && p.Rating > 74) >= 3);
				for (int j = 1; j < pack.Count; j++)
					if (tiers[j] == tiers[j - 1])
						Assert.True(pack[j - 1].Rating >= pack[j].Rating);
			}
		}
	}
}
