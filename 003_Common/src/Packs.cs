/*
 * Keeps a weighted pool of player cards, loaded from a binary asset, and draws twelve-player packs
 * from it. Each card goes into one of three buckets by rating and rarity, and each bucket keeps a
 * running weight total for weighted draws. LoadPlayerCards must run first, because
 * CreatePlayerCard reads base cards from the pool and GeneratePack draws from the buckets.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Android.App;

using Xamarin;

namespace Common
{
	public class Packs
	{
		static Random Rand = new Random();

		static List<PlayerCard> PlayerCardPool = new List<PlayerCard>();
		static List<PlayerCard> UniqueRareGoldCards = new List<PlayerCard>();
		static int TotalRareGoldCards = 0;
		static List<PlayerCard> UniqueNonRareGoldCards = new List<PlayerCard>();
		static int TotalNonRareGoldCards = 0;
		static List<PlayerCard> UniqueSilverCards = new List<PlayerCard>();
		static int TotalSilverCards = 0;

		static void AddUniqueCard(PlayerCard card, Player player)
		{
			// Ratings above 74 are gold, split by rarity, and ratings from 65 to 74 are silver.
			// Lower cards join no bucket and are never drawn.
			if (player.Rating > 74)
			{
				if (player.Rare)
				{
					UniqueRareGoldCards.Add(card);
					TotalRareGoldCards += card.Weight;
				}
				else
				{
					UniqueNonRareGoldCards.Add(card);
					TotalNonRareGoldCards += card.Weight;
				}
			}
			else if (player.Rating > 64)
			{
				UniqueSilverCards.Add(card);
				TotalSilverCards += card.Weight;
			}
		}

		public static void CreatePlayerCard(Player player)
		{
			if (player.Rating < 65)
				return;

			// Takes the entry with the lowest RevisionId for the same PlayerId. This sits outside
			// the try, so no match throws to the caller.
			Player basePlayer = DataManager.Players.Where(p => p.PlayerId == player.PlayerId).OrderBy(p => p.RevisionId).ElementAt(0);

			try
			{
				PlayerCard card = GetPlayerCard(basePlayer.Id);
				if (card != null)
				{
					int ratingDifference = player.Rating - basePlayer.Rating;

					// Weight falls by one percent of the base weight per rating point gained, with
					// a floor of 1: base 200 with a 5-point gain gives 190. A lower rating raises
					// it.
					var addedWeight = ratingDifference == 0 ? card.Weight : (int)Math.Max(1, card.Weight - (card.Weight * 0.01f * ratingDifference));
					PlayerCard plusCard = new PlayerCard
					{
						Weight = addedWeight,
						CardDBID = player.Id
					};

					lock (PlayerCardPool)
					{
						PlayerCardPool.Add(plusCard);
					}

					AddUniqueCard(plusCard, player);
				}
			}
			catch (Exception e)
			{
				Dictionary<string, string> dict = new Dictionary<string, string>();
				dict.Add("PlayerId", player.Id.ToString());
				dict.Add("PlayerCardPool Count", PlayerCardPool.Count.ToString());

				Insights.Report(e, dict, Insights.Severity.Error);
			}
		}

		public static PlayerCard GetPlayerCard(int cardDBID)
		{
			lock (PlayerCardPool)
				return PlayerCardPool.FirstOrDefault(c => c.CardDBID == cardDBID);
		}

		public static void LoadPlayerCards()
		{
			var stream = Application.Context.Assets.Open("player_weights.bin");

			var bf = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
			PlayerCardPool = bf.Deserialize(stream) as List<PlayerCard>;


			stream.Dispose();
			lock (PlayerCardPool)
			{
				foreach (var card in PlayerCardPool)
				{
					AddUniqueCard(card, DataManager.GetPlayerByID(card.CardDBID));
				}
			}
		}

		static PlayerCard SelectRandomCard(List<PlayerCard> cardPool, int totalCards)
		{
			// Roulette-wheel draw: a number from 1 to the total is reduced by each weight until it
			// reaches zero or below. Weights 5, 3, 2 with a draw of 7 stop at the second card. An
			// empty bucket throws.
			int randomSelector = Rand.Next(1, totalCards+1);

			int index = -1;
			while (randomSelector > 0)
			{
				index++;
				randomSelector -= cardPool[index].Weight;
			}

			return cardPool[index];
		}

		public static List<Player> GeneratePack()
		{
			var allowSilverStud = Rand.NextDouble() > 0.8;

		    var players = new List<Player>();
			
			do
			{
				PlayerCard card;
                // The slot depends on how many distinct players have been found, so a duplicate is
                // redrawn from the same bucket, and the loop ends only at twelve different
                // players.
                if (players.Count < 3)
                    card = SelectRandomCard(UniqueRareGoldCards, TotalRareGoldCards);
                else if (players.Count == 3 && allowSilverStud)
                    card = SelectRandomCard(UniqueSilverCards, TotalSilverCards);
                else
                    card = SelectRandomCard(UniqueNonRareGoldCards, TotalNonRareGoldCards);

				Player p = DataManager.GetPlayerByID(card.CardDBID);
				if (!players.Contains(p))
					players.Add(p);
			}
            while (players.Count < 12);

			// The second sort is stable, so cards group by tier (any RevisionType, then rare gold,
			// then the rest) with rating order kept inside each tier.
			return players.OrderByDescending(p => p.Rating).OrderByDescending(p => !string.IsNullOrEmpty(p.RevisionType) ? 3: p.Rare && p.Rating > 74 ? 2 : 1).ToList();
		}
	}
}
