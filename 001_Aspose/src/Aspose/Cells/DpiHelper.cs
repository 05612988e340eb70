/*
 * Provides the screen DPI, detected once and cached in a static field, with 96 as the fallback.
 * GetDpi detects lazily under a lock. TrySetDpi lets a caller set the value instead, but only
 * before anything has been stored.
 */
using System.Drawing;
using System.Drawing.Imaging;

namespace Aspose.Cells
{
    internal sealed class DpiHelper
    {
        private static readonly float DefaultDpi = 96f;

        /// <summary>
        /// Zero marks "not yet known". If 0 is ever stored, the next GetDpi call detects again.
        /// </summary>
        static float cachedDpi = 0f;

        static readonly object syncRoot = new object();

        internal static float GetDefaultDpi()
        {
            return DefaultDpi;
        }

        internal static float GetDpi()
        {
            // Testing again inside the lock keeps two racing callers from both running detection
            // or overwriting each other.
            if (cachedDpi == 0f)
            {
                lock (syncRoot)
                {
                    if (cachedDpi == 0f)
                    {
                        cachedDpi = DetectDpi();
                    }
                }
            }
            return cachedDpi;
        }

        /// <summary>
        /// Returns false once a value is cached, whether it was detected or set. Passing 0 returns
        /// true but leaves the cache empty.
        /// </summary>
        internal static bool TrySetDpi(float dpi)
        {
            if (cachedDpi == 0f)
            {
                lock (syncRoot)
                {
                    if (cachedDpi == 0f)
                    {
                        cachedDpi = dpi;
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Reads DpiX from a 1×1 bitmap's Graphics. Any failure, including when creating the
        /// bitmap, returns 96. The bitmap is disposed in both paths.
        /// </summary>
        static float DetectDpi()
        {
            try
            {
                Bitmap bitmap = new Bitmap(1, 1);
                try
                {
                    using (Graphics graphics = Graphics.FromImage(bitmap))
                    {
                        return graphics.DpiX;
                    }
                }
                finally
                {
                    bitmap.Dispose();
                }
            }
            catch
            {
                return DefaultDpi;
            }
        }
    }
}
