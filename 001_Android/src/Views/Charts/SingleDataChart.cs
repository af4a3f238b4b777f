/*
 * Defines the data point structs and the base class for charts driven by one list of labelled
 * values. Assigning DataPoints recomputes Total, Max and Min and calls the virtual UpdateUI.
 * Assigning StartColor also calls UpdateUI, so subclasses redraw whenever either changes. GetColor
 * derives each point's color from StartColor and the color scheme. GetLegendViewForData builds the
 * swatch and caption line that legends are made of.
 */
using System;
using System.Collections.Generic;

using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Widget;
using Android.OS;
using Android.Util;
using Android.Hardware;
using Android.Graphics.Drawables;
using Android;
using Android.Graphics.Drawables.Shapes;
using Android.Text.Style;
using Android.Text;

namespace Android.Views.Charts {
	public struct QualaraSingleChartData {
		public float			Data;
		public string			Label;

		public QualaraSingleChartData (float data, string label)
		{
			Data = data;
			Label = label;
		}
	}

	public struct QualaraDoubleChartData {
		public float X;
		public float Y;
		public string XLabel;
		public string YLabel;

		public QualaraDoubleChartData (float x, float y, string xLabel, string yLabel)
		{
			X = x;
			Y = y;
			XLabel = xLabel;
			YLabel = yLabel;
		}
	}

	public class SingleDataChart : BaseChart {
		/// <summary>
		/// Recomputed by the DataPoints setter. Max starts from 0, so it is never negative, and Min
		/// stays float.MaxValue for an empty list.
		/// </summary>
		public float Total;
		public float Max;
		public float Min = float.MaxValue;
		public Context ActivityContext;

		List<QualaraSingleChartData> _dataPoints = new List<QualaraSingleChartData>();
		Color _startColor = Color.Cyan;
		Random _rnd	= new Random();

		public SingleDataChart(Context context, List<QualaraSingleChartData> data) : base(context)
		{
			// Set before DataPoints because the UpdateUI the setter calls creates views with it. A
			// null list keeps the empty default and skips that first UpdateUI.
			ActivityContext = context;
			if (data != null)
				DataPoints = data;
			Initialize();
		}

		public SingleDataChart(Context context, IAttributeSet attrs, List<QualaraSingleChartData> data) : base(context, attrs)
		{
			ActivityContext = context;
			if (data != null)
				DataPoints = data;
			Initialize();
		}

		public SingleDataChart(Context context, IAttributeSet attrs, int defStyle, List<QualaraSingleChartData> data) : base(context, attrs, defStyle)
		{
			ActivityContext = context;
			if (data != null)
				DataPoints = data;
			Initialize();
		}

		public List<QualaraSingleChartData> DataPoints {
			get { return _dataPoints; }
			set {
				_dataPoints = value;
				Total = 0;
				Max = 0;
				Min = float.MaxValue;
				foreach (QualaraSingleChartData d in value) {
					Total += d.Data;
					Max = Math.Max(d.Data, Max);
					Min = Math.Min(d.Data, Min);
				}
				UpdateUI();
			}
		}

		public Color StartColor
		{
			get { return _startColor; }
			set { _startColor = value; UpdateUI();}
		}

		void Initialize()
		{

		}

		public virtual void UpdateUI()
		{

		}

		//Generates a color based on the value of the index
		public virtual Color GetColor(int index)
		{
			if (index == 0)
				return StartColor;
			if (ColorScheme == ChartColorScheme.Polychromatic)
			{
				//This is going to look really ugly, but it'll guarantee readibility
				int red = _rnd.Next(155) + 100;
				int green = _rnd.Next(155) + 100;
				int blue = _rnd.Next(155) + 100;

				return new Color(red, green, blue);
			}
			else
			{
				float red = StartColor.R;
				float green = StartColor.G;
				float blue = StartColor.B;
				float alpha = StartColor.A;

				// Monochromatic colors lighten evenly by position: index / count * 255 is added to
				// each channel and capped at 255. With StartColor (0, 150, 80) and three points,
				// index 1 adds 85 to give (85, 235, 165), and index 2 adds 170 to give (170, 255,
				// 250).
				float brightening = (float)index / DataPoints.Count * 255f;

				return new Color(Convert.ToInt32(Math.Min(255, red + brightening)),
					Convert.ToInt32(Math.Min(255, green + brightening)),
					Convert.ToInt32(Math.Min(255, blue + brightening)),
					Convert.ToInt32(alpha));
			}
		}

		public virtual LinearLayout GetLegendView(string font = null, Color? textColor = null)
		{
			return new LinearLayout(ActivityContext);
		}

		public virtual LinearLayout GetLegendViewForData(QualaraSingleChartData data, Color? color = null, string font = null, Color? textColor = null)
		{
			// A missing swatch color or text color falls back to black.
			color = (color == null) ? Color.Black : color;
			textColor = (textColor == null) ? Color.Black : textColor;

			LinearLayout layout = new LinearLayout(ActivityContext);
			layout.SetBackgroundColor(Color.Transparent);
			// Eight radii round all four corners of the swatch by 8px.
			float[] radii = new float[]{ 8, 8, 8, 8, 8, 8, 8, 8};
			ShapeDrawable swatch = new ShapeDrawable(new RoundRectShape(radii, null, null));
			swatch.Paint.Color = color.Value;
			swatch.Paint.StrokeWidth = 5;
			swatch.Paint.SetStyle(Paint.Style.Fill);

			ImageView circle = new ImageView(ActivityContext);
			circle.LayoutParameters = new LinearLayout.LayoutParams(50, 50);
			circle.SetPadding(0, 15, 20, 15);
			circle.SetBackgroundDrawable(swatch);
			layout.AddView(circle);

			// The caption shows the label with its value, such as "Wins (12)".
			FontedTextView text = new FontedTextView (ActivityContext){TextSize = 14, Text = data.Label + " (" + data.Data + ")"};
			text.SetPadding (20, 0, 20, 15);
			text.SetCustomFont(font);
			text.SetTextColor(textColor.Value);
			layout.AddView(text);

			return layout;
		}
	}

}
