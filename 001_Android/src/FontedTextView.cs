/*
 * A TextView that takes its font from the custom font attribute when inflated from XML. Code can
 * later switch the font by asset path, and every path goes through CustomFontHelper.
 */
using System;
using Android.Util;
using Android.Content;
using Android.Widget;
using Android.Runtime;

namespace Android
{
    class FontedTextView : TextView
    {

        const string Tag = "TextView";

        /// <summary>
        /// Constructor used by Xamarin when wrapping an existing Java instance.
        /// </summary>
        protected FontedTextView(IntPtr javaReference, JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
        }

        public FontedTextView(Context context)
            : this(context, null)
        {
        }

        /// <summary>
        /// Chains to the three-argument constructor, which already applies the font, so the font is
        /// set twice; the second lookup is served from FontCache.
        /// </summary>
        public FontedTextView(Context context, IAttributeSet attrs)
            : this(context, attrs, 0)
        {
            CustomFontHelper.SetCustomFont(this, context, attrs);
        }

        public FontedTextView(Context context, IAttributeSet attrs, int defStyle)
            : base(context, attrs, defStyle)
        {
            CustomFontHelper.SetCustomFont(this, context, attrs);
        }

        public void SetCustomFont(string font)
        {
            CustomFontHelper.SetCustomFont(this, Context, font);
        }

        public void SetFontTitilliumWebSemiBold()
        {
            CustomFontHelper.SetCustomFont(this, Context, "Fonts/TitilliumWeb-SemiBold.ttf");
        }

        public void SetFontTitilliumWeb()
        {
            CustomFontHelper.SetCustomFont(this, Context, "Fonts/TitilliumWeb-Regular.ttf");
        }
    }
}
