/*
 * A Button whose public constructors all chain into the three-argument one, which hands the XML
 * attributes to CustomFontHelper.SetCustomFont. The IntPtr constructor, used when an existing Java
 * object is wrapped, skips that step.
 */
using System;
using Android.Util;
using Android.Content;
using Android.Widget;
using Android.Runtime;

namespace Android
{
    /// <summary>
    /// Button that applies a font named in its XML attributes, like FontedTextView.
    /// </summary>
    class FontedButton : Button
    {
        protected FontedButton(IntPtr javaReference, JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
        }

        public FontedButton(Context context)
            : this(context, null)
        {
        }

        public FontedButton(Context context, IAttributeSet attrs)
            : this(context, attrs, 0)
        {
        }

        /// <summary>
        /// attrs is null when the button is built from code.
        /// </summary>
        public FontedButton(Context context, IAttributeSet attrs, int defStyle)
            : base(context, attrs, defStyle)
        {
            CustomFontHelper.SetCustomFont(this, context, attrs);
        }
    }
}
