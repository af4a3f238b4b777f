/*
 * Draws pie and donut charts by stacking one PieSlice view per data point in a RelativeLayout.
 * Each slice sweeps its share of 360 degrees, starting where the previous slice ended. The slices
 * are kept in CurrentSlices so the legend and GetColor can reuse their fill colors. DonutChart
 * switches the slices to ring segments and places centered overlay text on top of them.
 */
using System;
using System.Collections.Generic;
using Android.Graphics;
using Android.Views;
using Android.Widget;
using Android.Graphics.Drawables;
using Android.OS;

namespace Android.Views.Charts
{
    public class PieChart : SingleDataChart
    {
        /// <summary>
        /// Read only when UpdateUI creates slices, so changing it takes effect on the next
        /// UpdateUI.
        /// </summary>
        public bool IsDonut;

        /// <summary>
        /// Replaced on every UpdateUI; DonutChart adds its overlay text here, so it must be used
        /// after base.UpdateUI.
        /// </summary>
        public RelativeLayout PieLayout;

        // Needed to be able to build the legend
        private List<PieSlice> CurrentSlices = new List<PieSlice>();

        public Color StrokeColor = Color.White;

        public PieChart(Android.Content.Context context, List<QualaraSingleChartData> data) : base(context, data)
        {

        }

        public override void UpdateUI()
        {
            base.UpdateUI();
            RemoveAllViews();
            // Because the list is cleared here, GetColor(i) in the loop below finds only i slices
            // and always falls through to the base palette.
            CurrentSlices.Clear();

            LayoutParameters = new LayoutParams(LayoutParams.MatchParent, LayoutParams.WrapContent, 1);
            PieLayout = new RelativeLayout(ActivityContext);
            // Android measures angles clockwise from 3 o'clock, and each slice sweeps backwards
            // from its start. For data 25 and 75 of 100, slice one runs from 360 down to 270 (12
            // o'clock), and slice two runs from 270 down to 0.
            var theta = 360f;

            for (var i = 0; i < DataPoints.Count; i++)
            {
                var d = DataPoints[i];
                var pie = new PieSlice(ActivityContext, d.Data, Total, GetColor(i), StrokeColor, theta, IsDonut);
                CurrentSlices.Add(pie);
                theta -= pie.SliceTheta;

                PieLayout.AddView(pie);
            }
            AddView(PieLayout);
        }

        /// <summary>
        /// Legend colors come from CurrentSlices[i], so UpdateUI must have run for the same data
        /// points first.
        /// </summary>
        public override LinearLayout GetLegendView(string font = null, Color? textColor = null)
        {
            var parent = new LinearLayout(ActivityContext);
            parent.Orientation = Android.Widget.Orientation.Vertical;
            parent.SetBackgroundColor(Color.Transparent);
            parent.SetGravity(GravityFlags.CenterVertical);
            parent.SetPadding(50, 0, 0, 0);

            var parentParams = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent, 1);
            parentParams.Gravity = GravityFlags.CenterVertical;
            parent.LayoutParameters = parentParams;

            for (var i = 0; i < DataPoints.Count; i++)
            {
                var d = DataPoints[i];
                var color = CurrentSlices[i].FillColor;
                var layout = GetLegendViewForData(d, color, font, textColor);
                layout.SetPadding(0, 10, 0, 10);
                parent.AddView(layout);
            }

            return parent;
        }

        /// <summary>
        /// Prefers the color of an already-built slice, so the legend and chart agree, and
        /// otherwise falls back to the base palette.
        /// </summary>
        public override Color GetColor(int index)
        {
            if (CurrentSlices.Count > index)
            {
                var slice = CurrentSlices[index];
                if (slice != null)
                    return slice.FillColor;
            }
            return base.GetColor(index);
        }

        /// <summary>
        /// A class to represent a Pie Chart's individual "slice". Tells how to draw a single slice of the pie.
        /// Used internally by the PieChart class.
        /// </summary>
        class PieSlice : View
        {
            public Color FillColor;
            public Color StrokeColor;
            public float Data;
            public float Total;

            public float SliceTheta;
            public float StartTheta;

            private float _radius;

            private Path _path;
            private RectF _outerCircle;
            private RectF _innerCircle;

            private Paint _paint;

            private bool _donutSlice = false;

            public PieSlice(Android.Content.Context context, float data, float total, Color fill, Color stroke, float runningTheta, bool donutSlice) : base(context)
            {
                Data = data;
                Total = total;
                FillColor = fill;
                StrokeColor = stroke;
                _donutSlice = donutSlice;

                // Sweep is this slice's share of the circle; 30 of 120 gives 90 degrees.
                SliceTheta = Convert.ToSingle(Data / Total) * 360f;
                StartTheta = runningTheta;

                // The radius is a quarter of the screen width, so the slice's square is half the
                // width; 1080 px gives a radius of 270.
                _radius = Convert.ToInt32(Resources.DisplayMetrics.WidthPixels / 4);

                _paint = new Paint();
                _paint.Color = FillColor;
                _paint.Dither = true;
                _paint.SetStyle(Paint.Style.Fill);
                _paint.StrokeJoin = Paint.Join.Round;
                _paint.StrokeCap = Paint.Cap.Round;
                _paint.AntiAlias = true;
                _paint.StrokeWidth = _radius / 14;

                _path = new Path();
                _outerCircle = new RectF();
                _innerCircle = new RectF();

                // Both circles sit inside the 2r square. With r = 270, the outer inset is about 10
                // px and the inner inset about 75 px, leaving a ring roughly 64 px thick.
                var offset = 0.038f * _radius;
                _outerCircle.Set(offset, offset, (_radius * 2) - offset, (_radius * 2) - offset);

                offset = 0.276f * _radius;
                _innerCircle.Set(offset, offset, (_radius * 2) - offset, (_radius * 2) - offset);
            }

            protected override void OnDraw(Canvas canvas)
            {
                base.OnDraw(canvas);
                _path.Reset();

                if (_donutSlice)
                {
                    // The path follows the outer arc backwards, then the inner arc forwards from
                    // the slice's far end to its start. Close then joins the ends into a ring
                    // segment.
                    _path.ArcTo(_outerCircle, StartTheta, -SliceTheta, false);
                    _path.ArcTo(_innerCircle, StartTheta - SliceTheta, SliceTheta, false);
                }
                else
                {
                    // The path starts at the center so that Close draws the second radius, forming
                    // a wedge.
                    _path.MoveTo(_outerCircle.CenterX(), _outerCircle.CenterY());
                    _path.ArcTo(_outerCircle, StartTheta, -SliceTheta, false);
                }
                _path.Close();

                canvas.DrawPath(_path, _paint);
            }

            protected override void OnMeasure(int widthMeasureSpec, int heightMeasureSpec)
            {
                base.OnMeasure(widthMeasureSpec, heightMeasureSpec);
                // Exactly uses the given size, AtMost caps the 2r default at the limit, and any
                // other mode uses 2r.
                var desiredWidth = (int)_radius * 2;
                var desiredHeight = (int)_radius * 2;

                var widthMode = MeasureSpec.GetMode(widthMeasureSpec);
                var widthSize = MeasureSpec.GetSize(widthMeasureSpec);
                var heightMode = MeasureSpec.GetMode(heightMeasureSpec);
                var heightSize = MeasureSpec.GetSize(heightMeasureSpec);

                var width = 0;
                var height = 0;

                if (widthMode == MeasureSpecMode.Exactly)
                {
                    width = widthSize;
                }
                else if (widthMode == MeasureSpecMode.AtMost)
                {
                    width = Math.Min(desiredWidth, widthSize);
                }
                else
                {
                    width = desiredWidth;
                }

                if (heightMode == MeasureSpecMode.Exactly)
                {
                    height = heightSize;
                }
                else if (heightMode == MeasureSpecMode.AtMost)
                {
                    height = Math.Min(desiredHeight, heightSize);
                }
                else
                {
                    height = desiredHeight;
                }

                SetMeasuredDimension(width, height);
            }
        }
    }

    public class DonutChart : PieChart
    {
        public string OverlayFont = string.Empty;
        public Color OverlayTextColor = Color.Black;
        public string OverlayText = string.Empty;
        /// <summary>
        /// Scales the overlay text size: 30 * 0.8 gives 24.
        /// </summary>
        public float OverlayPercentage = 0.8f;

        public DonutChart(Android.Content.Context context, List<QualaraSingleChartData> data) : base(context, data)
        {
            IsDonut = true;
        }

        public override void UpdateUI()
        {
            base.UpdateUI();

            //Build text
            var text = new FontedTextView(ActivityContext)
            {
                Text = OverlayText,
                TextSize = (30f * OverlayPercentage)
            };

            text.SetCustomFont(OverlayFont);

            text.SetTextColor(OverlayTextColor);
            text.Gravity = GravityFlags.Center;
            text.SetMaxLines(4);

            // This equals the slice radius, so it is the center of the slices' 2r square at the
            // layout's top-left.
            var center = Convert.ToInt32(Resources.DisplayMetrics.WidthPixels / 4);

            //This is manually doing it.
            text.Measure(0, 0);
            var w = text.MeasuredWidth;
            var h = text.MeasuredHeight;
            text.SetX(center - (w / 2));
            text.SetY(center - (h / 2));

            PieLayout.AddView(text);
        }
    }
}
