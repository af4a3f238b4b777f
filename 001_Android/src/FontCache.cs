/*
 * Loads typefaces from the app's assets by path and keeps each one in a process-wide table guarded
 * by a lock, so repeated requests for the same font reuse one Typeface.
 */
using System;
using System.Collections;
using Android.Content;
using Android.Graphics;

namespace Android
{
    class FontCache
    {
        private static Hashtable _cache = new Hashtable();

        public static Typeface GetFont(string name, Context context)
        {
            lock(_cache)
            {
                if (!_cache.ContainsKey(name))
                {
                    try
                    {
                        var t = Typeface.CreateFromAsset(context.Assets, name);
                        _cache.Add(name, t);
                    }
                    catch (Exception)
                    {
                        // A failed load is not stored, so the next call for that name tries the
                        // asset again.
                        return null;    
                    }                    
                }

                return (Typeface)_cache[name];
            }            
        }
    }
}
