/*
 * Draws one straight stroke between two pixel points in a view the size of the pitch, so several
 * instances stacked in one layout form the chemistry lines over the pitch.
 */
using Android.Content;
using System;
using Android.Graphics;
using Android.Views;

using Android.Graphics.Drawables;
using Android.Graphics.Drawables.Shapes;

namespace Android
{
    public class ChemistryLine : View
    {
        private readonly ShapeDrawable _line;
        private int PitchWidth;
        private int PitchHeight;

        public ChemistryLine (Context context, float sourceX, float sourceY, float targetX, float targetY, Color color) : base (context)
        {
            Paint paint = new Paint ();
            paint.Color = color;
            paint.SetStyle (Paint.Style.Stroke);

            PitchWidth = this.Resources.DisplayMetrics.WidthPixels;
            PitchHeight = Convert.ToInt32 (Resources.DisplayMetrics.HeightPixels * .95);

            paint.StrokeWidth = 16;
            Path line = new Path ();
            line.MoveTo (sourceX, sourceY);
            line.LineTo (targetX, targetY);
			// The PathShape's standard size equals the bounds set below, so the path is drawn at
			// scale 1 and its coordinates stay in screen pixels.
			_line = new ShapeDrawable (new PathShape (line, PitchWidth, PitchHeight));
			_line.Paint.Set (paint);
			_line.SetBounds (0, 0, PitchWidth, PitchHeight);
        }

		protected override void OnDraw (Canvas canvas)
		{
			_line.Draw (canvas);
		}
    }
}
