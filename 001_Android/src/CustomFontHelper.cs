/*
 * Applies a typeface loaded from the app's assets to a TextView, taking the font path from the
 * view's custom font XML attribute or from a name the caller passes; FontCache does the loading.
 */
using System.Text;
using Android.Content;
using Android.Graphics;
using Android.Content.Res;
using Android.Widget;
using Android.Util;

namespace Android
{
    class CustomFontHelper
    {
        public static void SetCustomFont(TextView textView, Context context, IAttributeSet attrs)
        {
            var array = context.ObtainStyledAttributes(attrs, Resource.Styleable.CustomFonts);            
            var font = array.GetString(Resource.Styleable.CustomFonts_font);
            SetCustomFont(textView, context, font);
            array.Recycle();
        }

        public static void SetCustomFont(TextView textView, Context context, string name)
        {
            if (string.IsNullOrEmpty(name))
                return;

            var customFont = FontCache.GetFont(name, context);
            if (customFont == null)
                return;
            
            // Keeps the style of the view's current typeface, such as bold set in XML, and uses
            // Normal when the view has no typeface.
            var currentTypeface = TypefaceStyle.Normal;

            if (textView.Typeface != null)
                currentTypeface = textView.Typeface.Style;

            textView.SetTypeface(customFont, currentTypeface);
        }
    }
}
