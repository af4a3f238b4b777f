/*
 * Builds the player's detailed stats screen at run time. OnCreateView inflates five empty lists
 * (skill, physical, mental, total stats and ratings), and AddSkill appends one row per stat to the
 * matching list. Each row is a coloured square holding the number next to a bold label. The
 * square's colour comes from Humanize.GetStatColor and its text size from GetTextSize. Nothing is
 * added when no player was passed in, so the lists stay empty.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;

using Common;
using Android.Graphics;

namespace Android
{
	public class PlayerSkillsFragment : BaseFragment
	{
		Player _player;
		LinearLayout _skillLayout;
		LinearLayout _physicalLayout; 
		LinearLayout _mentalLayout; 
		LinearLayout _statsLayout; 
		LinearLayout _ratingLayout; 

		public PlayerSkillsFragment()
			:base()
		{
		}

		/// <summary>
		/// Takes the player whose stats are listed; the parameterless constructor leaves it null.
		/// </summary>
		public PlayerSkillsFragment(Player player)
		{
			_player = player;
		}

		public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
			var view = inflater.Inflate(Resource.Layout.PlayerSkillsFragment, container, false);

			_skillLayout = view.FindViewById<LinearLayout>(Resource.Id.SkillAttributesList);
			_physicalLayout = view.FindViewById<LinearLayout>(Resource.Id.PhysicalAttributesList); 
			_mentalLayout = view.FindViewById<LinearLayout>(Resource.Id.MentalAttributesList);
			_statsLayout = view.FindViewById<LinearLayout>(Resource.Id.StatsAttributesList);
			_ratingLayout = view.FindViewById<LinearLayout>(Resource.Id.RatingsAttributesList);
			var attributesLayout = view.FindViewById<LinearLayout>(Resource.Id.AttributesLayout); 

			// Rows appear in call order within each list, so reordering these calls reorders the
			// screen.
			if (_player != null) {
				AddSkill(_skillLayout, "Ball Control", _player.BallControl);
				AddSkill(_skillLayout, "Crossing", _player.Crossing);
				AddSkill(_skillLayout, "Curve", _player.Curve);
				AddSkill(_skillLayout, "Dribbling", _player.Dribbling);
				AddSkill(_skillLayout, "Finishing", _player.Finishing);
				AddSkill(_skillLayout, "FK Accuracy", _player.FreeKickAccuracy);
				AddSkill(_skillLayout, "Head Accuracy", _player.HeadingAccuracy);
				AddSkill(_skillLayout, "Long Pass", _player.LongPassing);
				AddSkill(_skillLayout, "Long Shot", _player.LongShots);
				AddSkill(_skillLayout, "Marking", _player.Marking);
				AddSkill(_skillLayout, "Penalties", _player.Penalties);
				AddSkill(_skillLayout, "Short Pass", _player.ShortPassing);
				AddSkill(_skillLayout, "Shot Power", _player.ShotPower);
				AddSkill(_skillLayout, "Slide Tackle", _player.SlidingTackle);
				AddSkill(_skillLayout, "Stand Tackle", _player.StandingTackle);
				AddSkill(_skillLayout, "Volleys", _player.Volleys);

				AddSkill(_physicalLayout, "Acceleration", _player.Acceleration);
				AddSkill(_physicalLayout, "Agility", _player.Agility);
				AddSkill(_physicalLayout, "Balance", _player.Balance);
				AddSkill(_physicalLayout, "Jumping", _player.Jumping);
				AddSkill(_physicalLayout, "Reactions", _player.Reactions);
				AddSkill(_physicalLayout, "Sprint Speed", _player.Sprintspeed);
				AddSkill(_physicalLayout, "Stamina", _player.Stamina);
				AddSkill(_physicalLayout, "Strength", _player.Strength);

				AddSkill(_mentalLayout, "Agression", _player.Aggression);
				AddSkill(_mentalLayout, "Positioning", _player.Positioning);
				AddSkill(_mentalLayout, "Interceptions", _player.Interceptions);
				AddSkill(_mentalLayout, "Vision", _player.Vision);

				AddSkill(_statsLayout, "Total Card", _player.TotalCardStats);
				AddSkill(_statsLayout, "Total In-Game", _player.TotalInGameStats);

				AddSkill(_ratingLayout, "Attacker Stats", _player.AttackerStats);
				AddSkill(_ratingLayout, "Creator Stats", _player.CreatorStats);
				AddSkill(_ratingLayout, "Defender Stats", _player.DefenderStats);
				AddSkill(_ratingLayout, "Beast Stats", _player.BeastStats);
				AddSkill(_ratingLayout, "Heading Stats", _player.HeadingStats);
			}

			return view;
		}

		/// <summary>
		/// Each call creates new views and appends them, so the same label added twice shows two
		/// rows. It uses Activity and Resources, so it needs the fragment to be attached.
		/// </summary>
		private void AddSkill(LinearLayout layout, string label, int value)
		{
			var attributeContainerLayout = new LinearLayout(Activity);
			attributeContainerLayout.LayoutParameters = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.WrapContent, LinearLayout.LayoutParams.WrapContent);
			// The row padding, the 80 by 80 square and the label padding are in pixels, while the
			// label's TextSize of 16 is in scaled pixels.
			attributeContainerLayout.SetPadding(0, 15, 0, 15);
			var attributeValue = new TextView(Activity);
			attributeValue.LayoutParameters = new LinearLayout.LayoutParams(80, 80);
			attributeValue.Text = value.ToString ();
			attributeValue.Gravity = GravityFlags.Center;
			attributeValue.TextSize = GetTextSize (value);
			attributeValue.SetTextColor (Resources.GetColor (Resource.Color.white_text));
			// The square's background colour depends on the stat value alone.
			attributeValue.SetBackgroundColor (Humanize.GetStatColor (value));

			var attributeLabel = new TextView(Activity);
			attributeLabel.LayoutParameters = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.WrapContent, LinearLayout.LayoutParams.WrapContent);
			attributeLabel.Text = label;
			attributeLabel.TextSize = 16f;
			attributeLabel.SetTypeface (null, TypefaceStyle.Bold);
			attributeLabel.SetPadding (15, 0, 0, 25);
			attributeLabel.SetTextColor(Resources.GetColor(Resource.Color.primary_dark_material_light));
				
			// The value is added before the label, so in the default horizontal row the square
			// sits on the left.
			attributeContainerLayout.AddView(attributeValue);
			attributeContainerLayout.AddView(attributeLabel);

			layout.AddView(attributeContainerLayout);
		}

		/// <summary>
		/// Shrinks the number as it gains digits so it fits the fixed 80-pixel square: 7 gives 18,
		/// 85 gives 15, 450 gives 14 and 1200 gives 12. Zero and negative values fall through to
		/// 18.
		/// </summary>
		private int GetTextSize(int stat)
		{
			if (stat > 999) {
				return 12;
			} else if (stat > 99)
				return 14;
			else if (stat > 9)
				return 15;
			else
				return 18;
		}
	}
}
