/*
 * Base class for formations, each giving per-slot links, position labels and drawing offsets keyed
 * by Squad.FieldSlots. It also holds the shared rule for scoring the chemistry between two linked
 * players.
 */
using System;
using System.Collections.Generic;

namespace Common
{
	public abstract class Formation
	{
		public abstract String Name { get; }
		public abstract String Slug { get; }
		public abstract Dictionary<Squad.FieldSlots, Squad.FieldSlots[]> Links { get; }
		public abstract Dictionary<Squad.FieldSlots, String> Positions { get; }
		public abstract Dictionary<Squad.FieldSlots, float[]> Offsets { get; }

		protected Formation() {}

		/// <summary>
		/// Adds one point each for a shared nation, league and club, so the result runs from 0 to
		/// 3. For example, the same nation and league with different clubs gives 2. A null player
		/// gives 0.
		/// </summary>
		public static int GetLinkChemistry(Player a, Player b)
		{
			Int32 linkChemistryPoints = 0;

			if (a == null || b == null)
				return linkChemistryPoints;

			if (a.NationId == b.NationId)
				linkChemistryPoints++;
			if(a.LeagueId == b.LeagueId)
				linkChemistryPoints++;
			if (a.ClubId == b.ClubId)
				linkChemistryPoints++;

			return linkChemistryPoints;
		}
	}
}
