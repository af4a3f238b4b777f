/*
 * Base LinearLayout for all charts, holding the color scheme that SingleDataChart.GetColor reads.
 * Every constructor runs the same Initialize hook.
 */
using Android.Content;
using Android.Util;
using Android.Views;
using Android.Widget;
using Android.Views.InputMethods;
using Android.Graphics;

namespace Android.Views.Charts
{
	public class BaseChart : LinearLayout
	{
		public enum ChartColorScheme { Monochromatic, Polychromatic };
		public bool Animated = false;

		/// <summary>
		/// Stays Polychromatic until a chart sets ColorScheme.
		/// </summary>
		ChartColorScheme _colorScheme = ChartColorScheme.Polychromatic;

		public BaseChart(Context context):base(context)
		{
			Initialize();
		}

		public BaseChart(Context context, IAttributeSet attrs):base(context, attrs)
		{
			Initialize();
		}

		public BaseChart(Context context, IAttributeSet attrs, int defStyle):base(context, attrs, defStyle)
		{
			Initialize();
		}

		public ChartColorScheme ColorScheme
		{
			get { return _colorScheme; }
			set { _colorScheme = value; }
		}

		void Initialize()
		{
			
		}
	}
}
