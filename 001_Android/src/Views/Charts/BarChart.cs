/*
 * Draws a bar chart as nested LinearLayouts: a title label, then a row holding a container of
 * rectangle bars and a container of axis value labels. Bars are sized in pixels against the
 * largest value and a chart area taken from the screen size. They either grow upward side by side
 * or grow rightward stacked. UpdateUI rebuilds everything from DataPoints on each call and records
 * each bar's color. GetLegendView then reads those colors, so the legend must follow UpdateUI on
 * the same data.
 */
using System;
using Android.Content;
using Android.Widget;
using System.Collections.Generic;
using Android.Views.Animations;
using Android.OS;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Graphics.Drawables.Shapes;
using Java.Util.Concurrent;
using Android.Animation;
using Android.Runtime;

namespace Android.Views.Charts
{
	public class BarChart : SingleDataChart
	{
		public enum BarChartDirection {Vertical, Horizontal}
		/// <summary>
		/// Read only in UpdateUI; a change shows on the next rebuild.
		/// </summary>
		public BarChartDirection Direction;

		/// <summary>
		/// One entry per data point, in data order, filled by UpdateUI; GetLegendView indexes it by
		/// data position.
		/// </summary>
		List<QualaraBarView> CurrentBars = new List<QualaraBarView>();
		List<FontedTextView> CurrentLabels = new List<FontedTextView>();
		public string LabelText;
		public string LabelFont = string.Empty;
		public Color LabelTextColor = Color.Black;
		/// <summary>
		/// Pixel sizes the bars are scaled to. They are set in the constructor body, so they are
		/// still 0 during the UpdateUI the base constructor triggers by assigning DataPoints.
		/// </summary>
		public int ChartWidth;
		public int ChartHeight;

		public BarChart (Context context, List<QualaraSingleChartData> data):base(context, data){
			// Width leaves 70px of margin; height is an eighth of the screen, so a 1920px tall
			// screen gives 240.
			ChartWidth = Resources.DisplayMetrics.WidthPixels - 70;
			ChartHeight = Convert.ToInt32(Resources.DisplayMetrics.HeightPixels / 8);
		}

		public override void UpdateUI ()
		{
			// The DataPoints and StartColor setters also call UpdateUI, so clearing the lists and
			// child views first keeps repeated calls from stacking duplicate bars.
			CurrentBars.Clear();
			CurrentLabels.Clear();

			RemoveAllViews();

			LayoutParameters = new LayoutParams(LayoutParams.MatchParent, LayoutParams.WrapContent);
			this.Orientation = Orientation.Vertical;
			this.SetPadding(50, 15, 20, 15);

			FontedTextView label = new FontedTextView (ActivityContext) {
				Text = LabelText ?? string.Empty,
				TextSize = 16
			};
			label.SetCustomFont(LabelFont);
			label.SetTextColor(LabelTextColor);
			AddView(label);

			// Guards the divisions below; when no value is positive, bars scale against 1.
			float maxValue = Max > 0 ? Max : 1;



			LinearLayout row = new LinearLayout(ActivityContext);
			LayoutParams p = new LayoutParams(LayoutParams.MatchParent, LayoutParams.WrapContent);
			p.Gravity = GravityFlags.Center;

			// Vertical bars grow upward side by side.
			row.Orientation = Direction == BarChartDirection.Vertical ? Orientation.Horizontal : Orientation.Vertical;
			row.LayoutParameters = p;

			LinearLayout chartContainer = new LinearLayout(ActivityContext);
			// Weight 3 against the value labels' weight 1 gives the bars most of the row's spare
			// space.
			LayoutParams containerParams = new LayoutParams(LayoutParams.WrapContent, LayoutParams.WrapContent, 3);
			chartContainer.LayoutParameters = containerParams;

			for (int i = 0; i < DataPoints.Count; i++) {
				QualaraSingleChartData barData = DataPoints [i];

				Color barColor = GetColor (i);

				QualaraBarView barView = new QualaraBarView (ActivityContext, barColor);

				ShapeDrawable shape = new ShapeDrawable(new RectShape());
				shape.Paint.Color = barColor;
				shape.Paint.StrokeWidth = 5;
				shape.Paint.SetStyle(Paint.Style.Fill);

				ImageView view = new ImageView(ActivityContext);

				if (Direction == BarChartDirection.Vertical)
				{
					chartContainer.Orientation = Orientation.Horizontal;
					// Vertical bars share 60 percent of the width, less 1px per gap. Height is
					// value over max times four chart heights.
					int width = Convert.ToInt32(((ChartWidth * .6) - (DataPoints.Count - 1)) / (DataPoints.Count));
					int height = Convert.ToInt32((barData.Data / maxValue) * ChartHeight * 4);
					// A zero or negative value gets a 10px stub, so the bar stays visible.
					height = height > 0 ? height : 10;
					view.LayoutParameters = new LayoutParams(width, height){Gravity = GravityFlags.Bottom};
				}
				else
				{
					chartContainer.Orientation = Orientation.Vertical;
					// Width is value over max times ChartWidth. With ChartWidth 1010 and data 30
					// and 20, the widths are 1010 and 673.
					int width = Convert.ToInt32((barData.Data / maxValue) * ChartWidth);
					width = width > 0 ? width : 10;

					// Integer division splits ChartHeight among the bars, so 240 with two bars
					// gives (240 - 1) / 2 = 119.
					int height = Convert.ToInt32((ChartHeight - (DataPoints.Count - 1)) / DataPoints.Count);
					view.LayoutParameters = new LayoutParams(width, height);
				}


				view.SetBackgroundDrawable(shape);

				// The bar view is kept only for its color, which GetLegendView reads back.
				CurrentBars.Add(barView);

				chartContainer.AddView(view);

				// A padded empty ImageView leaves a gap after each bar.
				ImageView space = new ImageView (ActivityContext);
				space.SetPadding (15, 15, 15, 15);
				chartContainer.AddView (space);
			}


			// Axis ticks: 2 labels (0, 1) when maxValue is exactly 1, else 4 labels at thirds of
			// maxValue. Max 90 gives 0, 30, 60, 90.
			float heightUnit = maxValue / (maxValue == 1f ? 1 : 3);
			LinearLayout valueContainer = new LinearLayout(ActivityContext);
			LayoutParams valueParams;
			
			if (Direction == BarChartDirection.Vertical)
			{
				valueParams = new LayoutParams(LayoutParams.WrapContent, LayoutParams.MatchParent, 1);
				valueContainer.Orientation = Orientation.Vertical;
			}
			else
			{
				valueParams = new LayoutParams(LayoutParams.MatchParent, LayoutParams.WrapContent, 1);
				valueContainer.Orientation = Orientation.Horizontal;
			}
			valueContainer.LayoutParameters = valueParams;
			int labelCount = maxValue == 1 ? 2 : 4;
			for (int j = 0; j < labelCount; j++)
			{
				label = new FontedTextView (ActivityContext);
				label.Text = (heightUnit * j).ToString("n0");
				label.TextSize = 14;
				label.SetCustomFont(LabelFont);
				label.SetTextColor(LabelTextColor);

				if (Direction == BarChartDirection.Vertical)
				{
					var labelParams = new LayoutParams(Convert.ToInt32(ChartWidth * .2), LayoutParams.WrapContent, 2);

					if (j == 0)
					{
						//First
						label.Gravity = GravityFlags.Bottom | GravityFlags.Right;
					}
					else if (j > 0 && j + 1 != labelCount)
					{
						//Middle
						label.Gravity = GravityFlags.CenterVertical | GravityFlags.Right;
						labelParams.Weight = 3;
					}
					else
					{
						//Last
						label.Gravity = GravityFlags.Right;
					}
					label.LayoutParameters = labelParams;

					//Insert each label at the beginning so the top of the chart would be the max value of the chart
					CurrentLabels.Insert(0, label);
				}
				else
				{
					// Horizontal labels start at zero width and share the row by weight. The first
					// and last have weight 2, the middle ones weight 3 and centred, and the first
					// keeps the default gravity.
					var labelParams = new LayoutParams(0, LayoutParams.WrapContent, 2);
					// The last label sits at the right end.
					if (j + 1 == labelCount)
					{
						label.Gravity = GravityFlags.Right;
					}
					else if (j > 0)
					{
						labelParams.Weight = 3;
						label.Gravity = GravityFlags.Center;
					}
					label.LayoutParameters = labelParams;

					CurrentLabels.Add(label);
				}
			}
			// Labels are added in list order, which for vertical charts runs from the max value at
			// the top down to 0.
			CurrentLabels.ForEach(valueContainer.AddView);


			// Vertical charts put the axis labels left of the bars. Horizontal charts put them
			// below, since the row is then vertical.
			if (Direction == BarChartDirection.Vertical)
			{
				row.AddView (valueContainer);
				row.AddView (chartContainer);
			}
			else
			{
				row.AddView (chartContainer);
				row.AddView (valueContainer);
			}


			AddView(row);
		}

		/// <summary>
		/// Makes one swatch and caption line per data point, colored from CurrentBars at the same
		/// index, with 10px padded spacers between lines. Font and text color pass through to
		/// GetLegendViewForData.
		/// </summary>
		public override LinearLayout GetLegendView (string font, Color? textColor)
		{
			LinearLayout layout = new LinearLayout(ActivityContext){Orientation = Orientation.Vertical};
			layout.SetPadding(50, 15, 20, 15);
			layout.SetBackgroundColor(Color.Transparent);
			for (int i = 0; i < DataPoints.Count; i++) {
				QualaraSingleChartData data = DataPoints [i];
				Color color = CurrentBars [i].FillColor;

				LinearLayout legend = GetLegendViewForData (data, color, font, textColor);
				layout.AddView (legend);
				ImageView space = new ImageView (ActivityContext);
				space.SetPadding (0, 10, 0, 10);
				layout.AddView (space);
			}
			return layout;
		}
	}

	/// <summary>
	/// Holds a bar's fill color, which is also set as its background.
	/// </summary>
	class QualaraBarView : LinearLayout
	{
		public Color FillColor = Color.Blue;
		public QualaraBarView(Context context, Color fillColor):base(context)
		{
			FillColor = fillColor;
			SetBackgroundColor (fillColor);
		}
	}
}
