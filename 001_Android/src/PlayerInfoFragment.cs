/*
 * Inflates its layout and appends one bold-label and value row per detail to InfoAttributesList.
 * Without a player, as after the parameterless constructor, the view comes back with no rows.
 */
using System;
using Android.OS;
using Android.Views;
using Android.Widget;
using Android.Graphics;
using Common;

namespace Android
{
	/// <summary>
	/// Shows the card's details that no other tab shows, one labelled row each, in the row style
	/// of PlayerSkillsFragment.
	/// </summary>
	public class PlayerInfoFragment : BaseFragment
	{
		/// <summary>
		/// Indexed by the card's work rate, so only 0, 1 and 2 are valid; the generator's id % 3
		/// and (id + 1) % 3 stay in that range.
		/// </summary>
		static readonly string[] WorkRates = { "High", "Medium", "Low" };

		Player _player;

		/// <summary>
		/// Android recreates fragments through this constructor; the player is not saved, so a
		/// recreated screen stays empty.
		/// </summary>
		public PlayerInfoFragment()
		{
		}

		public PlayerInfoFragment(Player player)
		{
			_player = player;
		}

		public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
			var view = inflater.Inflate(Resource.Layout.PlayerInfoFragment, container, false);
			var layout = view.FindViewById<LinearLayout>(Resource.Id.InfoAttributesList);

			if (_player != null) {
				AddInfo(layout, "Height", _player.Height + " cm");
				// Day, full month name in the current culture, then four-digit year.
				AddInfo(layout, "Birth Date", _player.Birthdate.ToString("d MMMM yyyy"));
				AddInfo(layout, "Work Rates", WorkRates[_player.AttackingWorkRate] + " / " + WorkRates[_player.DefendingWorkRate]);
				AddInfo(layout, "Skill Moves", _player.SkillMoves + " Star");
				AddInfo(layout, "Weak Foot", _player.WeakFoot + " Star");
				AddInfo(layout, "Rare", _player.Rare ? "Yes" : "No");
				// The data generator stores a "-" revision as null, shown here as "Normal".
				AddInfo(layout, "Revision", string.IsNullOrEmpty(_player.RevisionType) ? "Normal" : _player.RevisionType);
			}

			return view;
		}

		private void AddInfo(LinearLayout layout, string label, string value)
		{
			var row = new LinearLayout(Activity);
			row.LayoutParameters = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.WrapContent, LinearLayout.LayoutParams.WrapContent);
			// Padding values are pixels, not dp.
			row.SetPadding(0, 15, 0, 15);

			var infoLabel = new TextView(Activity);
			infoLabel.Text = label;
			infoLabel.TextSize = 16f;
			infoLabel.SetTypeface(null, TypefaceStyle.Bold);
			infoLabel.SetTextColor(Resources.GetColor(Resource.Color.primary_dark_material_light));

			var infoValue = new TextView(Activity);
			infoValue.Text = value;
			infoValue.TextSize = 16f;
			infoValue.SetPadding(15, 0, 0, 0);
			infoValue.SetTextColor(Resources.GetColor(Resource.Color.text_standard_color));

			row.AddView(infoLabel);
			row.AddView(infoValue);
			layout.AddView(row);
		}
	}
}
