/*
 * Shows one player's statistics as a vertical run of sections, each a header row, label and value
 * rows, often a chart with its legend, and a thin green footer bar. The player given to the
 * constructor is read only in OnCreateView, where LoadData appends every row to the freshly
 * inflated detail layout, so a rebuilt view always starts from an empty list. The helpers
 * CreateRow, AddHeader, AddStat, AddDate and AddFooter each add straight to _detailLayout, so rows
 * appear in the order LoadData calls them. The options menu opens a compare screen for the same
 * player.
 */
using System.Collections.Generic;
using Android.App;
using Android.OS;
using Android.Views;
using System.Net.Http;
using ModernHttpClient;
using Newtonsoft.Json;
using Android.Widget;
using Android.Content;
using Android.Graphics;
using Android.Net;
using Android.Support.V4.App;
using Common;
using Android.Content.Res;
using Android.Views.Charts;

namespace Android
{
	public class NexusPlayerFragment : BaseFragment
	{
		/// <summary>
		/// Player whose stats are drawn; when null the layout stays empty and the constructor that
		/// turns on the menu was not used.
		/// </summary>
		NexusUser _user;
		/// <summary>
		/// Found in OnCreateView; every Add helper appends to it, so it must be set before LoadData
		/// runs.
		/// </summary>
		LinearLayout _detailLayout;
		/// <summary>
		/// Counts every row made by CreateRow, whether header, stat or date.
		/// </summary>
		int _rowCount;

		/// <summary>
		/// Parameterless constructor, used when the system recreates the fragment, leaves _user null
		/// and options menu off; the screen then stays empty.
		/// </summary>
		public NexusPlayerFragment()
		{

		}

		public NexusPlayerFragment(NexusUser user)
		{
			_user = user;
			// Turning on the options menu is what makes OnCreateOptionsMenu run and the compare
			// item appear.
			this.HasOptionsMenu = true;
		}

		public override Android.Views.View OnCreateView(Android.Views.LayoutInflater inflater, Android.Views.ViewGroup container, Android.OS.Bundle savedInstanceState)
		{
			Android.Views.View v = inflater.Inflate(Resource.Layout.nexusplayer, container, false);

			//Get references
			_detailLayout = v.FindViewById<LinearLayout>(Resource.Id.detaillayout);

			// With no player there is nothing to read, so the inflated layout is returned as it
			// is.
			if (_user != null)
				LoadData();

			return v;
		}

		public override void OnCreateOptionsMenu(IMenu menu, MenuInflater inflater)
		{
			inflater.Inflate(Resource.Menu.ncmenu, menu);
		}

		public override bool OnOptionsItemSelected(IMenuItem item)
		{
			BaseActivity activity = base.Activity as BaseActivity;
			switch (item.ItemId)
			{
				case (Resource.Id.menu_compare):
					// Pushes a compare screen for this player's name onto the hosting
					// BaseActivity's stack.
					activity.AddFragmentToStack(new NexusCompareFragment(_user.Name));
					return true;
			}
			// Items other than compare fall through to the base handling.
			return base.OnOptionsItemSelected(item);
		}

		void LoadData()
		{
			// Dark grey used for every chart overlay, label and legend text in this screen.
			Android.Graphics.Color fontColor = new Android.Graphics.Color(46, 46, 46);

			AddHeader("Rankings");
			AddStat("Nexus Rating", _user.NexusRating.ToString());
			AddStat("Overall Rank", _user.NexusRank.ToString());
			AddStat(_user.PlatformString + " Platform Rank", _user.PlatformRank.ToString());
			AddFooter();

			AddHeader("Win Percentage");
			AddStat("Matches", _user.MatchCount.ToString());
			AddStat("Wins", _user.Wins.ToString());
			AddStat("Losses", _user.Losses.ToString());
			AddStat("Draws", _user.Draws.ToString());

			// A LinearLayout is horizontal by default, so the donut and its legend sit side by
			// side.
			LinearLayout winpercent = new LinearLayout(this.Activity);

			List<QualaraSingleChartData> winData = new List<QualaraSingleChartData>();
			winData.Add(new QualaraSingleChartData(_user.Wins, "Wins"));
			winData.Add(new QualaraSingleChartData(_user.Losses, "Losses"));
			winData.Add(new QualaraSingleChartData(_user.Draws, "Draws"));

			DonutChart winChart = new DonutChart(Activity, winData)
			{
				StrokeColor = Android.Graphics.Color.Transparent,
				StartColor = Resources.GetColor(Resource.Color.maingreen),
				ColorScheme = BaseChart.ChartColorScheme.Monochromatic,
				OverlayFont = string.Empty,
				OverlayTextColor = fontColor,
				OverlayText = _user.WinPercentage.ToString("n2") + "%",
			};
			// The StartColor setter in the initializer already calls UpdateUI before the later
			// properties are set, so this call redraws with all of them in place.
			winChart.UpdateUI();
			winpercent.AddView(winChart);

			LinearLayout winpercentLegend = winChart.GetLegendView(string.Empty, fontColor);
			winpercent.AddView(winpercentLegend);
			_detailLayout.AddView(winpercent);

			AddFooter();

			AddHeader("Scoring");

			AddStat("Goals Scored", _user.GoalsScored.ToString());
			AddStat("Goals Allowed", _user.GoalsAllowed.ToString());
			// Shown with three decimals, so 1.5 becomes 1.500.
			AddStat("Average Scored", _user.AverageGoalsScored.ToString("0.000"));
			AddStat("Average Allowed", _user.AverageGoalsAllowed.ToString("0.000"));
			AddStat("Goal Differential", _user.GoalDifferential.ToString("0.000"));

			List<QualaraSingleChartData> goalData = new List<QualaraSingleChartData>();
			goalData.Add(new QualaraSingleChartData(_user.GoalsScored, "Goals Scored"));
			goalData.Add(new QualaraSingleChartData(_user.GoalsAllowed, "Goals Allowed"));

			// Bars are scaled against the larger of goals scored and allowed; the label shows the
			// ratio to three decimals.
			BarChart goalRatioChart = new BarChart(this.Activity, goalData)
			{
				StartColor = Resources.GetColor(Resource.Color.maingreen),
				ColorScheme = BaseChart.ChartColorScheme.Monochromatic,
				Direction = BarChart.BarChartDirection.Horizontal,
				LabelFont = string.Empty,
				LabelText = "Goal Ratio: " + _user.GoalRatio.ToString("n3"),
				LabelTextColor = fontColor
			};
			goalRatioChart.UpdateUI();
			_detailLayout.AddView(goalRatioChart);

			// The bar chart's legend reads bar colors that UpdateUI stored, so it has to come
			// after UpdateUI.
			LinearLayout goalRatioLegend = goalRatioChart.GetLegendView(string.Empty, fontColor);
			_detailLayout.AddView(goalRatioLegend);

			AddFooter();

			AddHeader("Posession and Passing");

			List<QualaraSingleChartData> possessionData = new List<QualaraSingleChartData>();
			List<QualaraSingleChartData> passingData = new List<QualaraSingleChartData>();

			possessionData.Add(new QualaraSingleChartData(_user.PossessionPlayer, "Player"));
			possessionData.Add(new QualaraSingleChartData(_user.PossessionOpponent, "Opponent"));

			passingData.Add(new QualaraSingleChartData(_user.PassingCompleted, "Completed"));
			passingData.Add(new QualaraSingleChartData(_user.PassingFailed, "Failed"));

			// The overlay uses PossessionPlayer with default formatting, then a percent sign.
			DonutChart posChart = new DonutChart(Activity, possessionData)
			{
				StrokeColor = Android.Graphics.Color.Transparent,
				StartColor = Resources.GetColor(Resource.Color.maingreen),
				ColorScheme = BaseChart.ChartColorScheme.Monochromatic,
				OverlayTextColor = fontColor,
				OverlayText = "Possession\n" + _user.PossessionPlayer + "%",
				OverlayPercentage = 0.5f
			};

			DonutChart passChart = new DonutChart(Activity, passingData)
			{
				StrokeColor = Android.Graphics.Color.Transparent,
				StartColor = Resources.GetColor(Resource.Color.maingreen),
				ColorScheme = BaseChart.ChartColorScheme.Monochromatic,
				OverlayTextColor = fontColor,
				OverlayText = "Passing\n Success\n" + _user.PassingCompleted + "%",
				OverlayPercentage = 0.5f
			};

			posChart.UpdateUI();
			passChart.UpdateUI();

			// Both donuts go into one horizontal row.
			LinearLayout posrow = new LinearLayout(this.Activity);

			posrow.AddView(posChart);
			posrow.AddView(passChart);

			_detailLayout.AddView(posrow);

			AddFooter();

			AddHeader("Titles");
			AddStat("Titles", _user.Titles.ToString());
			AddStat("Seasons", _user.Seasons.ToString());
			AddStat("Best Points", _user.BestPoints.ToString());
			AddStat("Best Division", _user.BestDivision.ToString());

			List<QualaraSingleChartData> titleData = new List<QualaraSingleChartData>();
			titleData.Add(new QualaraSingleChartData(_user.Titles, "Titles"));
			titleData.Add(new QualaraSingleChartData(_user.Seasons, "Seasons"));

			// The label rounds the title win percentage to a whole number, so 33.3 shows as 33%.
			BarChart titleChart = new BarChart(this.Activity, titleData)
			{
				StartColor = Resources.GetColor(Resource.Color.maingreen),
				ColorScheme = BaseChart.ChartColorScheme.Monochromatic,
				Direction = BarChart.BarChartDirection.Horizontal,
				LabelFont = string.Empty,
				LabelText = "Title Win: " + _user.TitleWinPercentage.ToString("n0") + "%",
				LabelTextColor = fontColor
			};
			titleChart.UpdateUI();
			_detailLayout.AddView(titleChart);

			LinearLayout titleLegend = titleChart.GetLegendView(string.Empty, fontColor);
			_detailLayout.AddView(titleLegend);

			AddFooter();

			AddHeader("Activity");
			// Dates use the current culture's short date pattern.
			AddDate("Last Seen:", _user.LastActivityDate.ToShortDateString());
			AddDate("First Seen:", _user.FirstSeen.ToShortDateString());

			AddFooter();
		}

		/// <summary>
		/// Builds a full-width row with 15px padding top and bottom on light grey and counts it in
		/// _rowCount. Callers fill it and add it to _detailLayout themselves.
		/// </summary>
		LinearLayout CreateRow()
		{
			_rowCount++;
			LinearLayout row = new LinearLayout(this.Activity);
			row.LayoutParameters = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, LinearLayout.LayoutParams.WrapContent);
			row.SetPadding(0, 15, 0, 15);
			row.SetBackgroundColor(Resources.GetColor(Resource.Color.lightgrey));
			return row;
		}

		void AddHeader(string label)
		{
			LinearLayout row = CreateRow();

			// Headers switch the row background to dark grey.
			row.SetBackgroundColor(Resources.GetColor(Resource.Color.darkgrey));

			LinearLayout.LayoutParams p = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.WrapContent, LinearLayout.LayoutParams.WrapContent);
			TextView statLabel = new TextView(this.Activity);
			p.Gravity = GravityFlags.Left;
			statLabel.LayoutParameters = p;
			statLabel.Text = label;
			statLabel.TextSize = 26;
			statLabel.SetPadding(25, 0, 25, 25);
			statLabel.SetTextColor(Resources.GetColor(Resource.Color.maingreen));
			row.AddView(statLabel);

			_detailLayout.AddView(row);
		}

		/// <summary>
		/// Adds a row with the value first, bold at size 18 and 100px from the left, then its label
		/// at size 16. Both views share one LayoutParams instance. Returns the label view.
		/// </summary>
		TextView AddStat(string label, string stat)
		{
			LinearLayout row = CreateRow();

			LinearLayout.LayoutParams p = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.WrapContent, LinearLayout.LayoutParams.WrapContent);
			p.Gravity = GravityFlags.Left;
			TextView statBox = new TextView(this.Activity);
			statBox.LayoutParameters = p;
			statBox.Text = stat;
			statBox.TextSize = 18;
			statBox.SetTypeface(null, TypefaceStyle.Bold);
			statBox.SetTextColor(Resources.GetColor(Resource.Color.textmain));
			statBox.SetPadding(100, 0, 25, 25);
			row.AddView(statBox);

			TextView statLabel = new TextView(this.Activity);
			statLabel.LayoutParameters = p;
			statLabel.Text = label;
			statLabel.TextSize = 16;
			statLabel.SetPadding(25, 0, 25, 25);
			statLabel.SetTextColor(Resources.GetColor(Resource.Color.textmain));
			row.AddView(statLabel);

			_detailLayout.AddView(row);
			return statLabel;
		}

		/// <summary>
		/// Works like AddStat, but the label comes first and the date follows it, not bold, with
		/// 20px left padding. Returns the label view.
		/// </summary>
		TextView AddDate(string label, string date)
		{
			LinearLayout row = CreateRow();

			LinearLayout.LayoutParams p = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.WrapContent, LinearLayout.LayoutParams.WrapContent);
			p.Gravity = GravityFlags.Left;
			TextView statLabel = new TextView(this.Activity);
			statLabel.LayoutParameters = p;
			statLabel.Text = label;
			statLabel.TextSize = 16;
			statLabel.SetPadding(25, 0, 25, 25);
			statLabel.SetTextColor(Resources.GetColor(Resource.Color.textmain));
			row.AddView(statLabel);

			TextView statBox = new TextView(this.Activity);
			statBox.LayoutParameters = p;
			statBox.Text = date;
			statBox.TextSize = 18;
			statBox.SetTextColor(Resources.GetColor(Resource.Color.textmain));
			statBox.SetPadding(20, 0, 25, 25);
			row.AddView(statBox);

			_detailLayout.AddView(row);
			return statLabel;
		}

		/// <summary>
		/// Closes a section with a full-width bar 5px tall in the main green.
		/// </summary>
		void AddFooter()
		{
			View foot = new View(this.Activity);
			foot.SetBackgroundResource(Resource.Color.maingreen);
			LinearLayout.LayoutParams p = new LinearLayout.LayoutParams(LinearLayout.LayoutParams.MatchParent, 5);
			foot.LayoutParameters = p;
			// An alpha of 140 out of 255 draws the bar at about 55 percent opacity.
			foot.Background.Alpha = 140;
			_detailLayout.AddView(foot);
		}
	}
}
