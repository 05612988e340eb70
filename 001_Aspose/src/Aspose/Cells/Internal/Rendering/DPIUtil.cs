/*
 * Provides one process-wide DPI value, fixed by the first SetDPI call or measured lazily from a
 * 1x1 bitmap's graphics, defaulting to 96.
 */
using System;

namespace Aspose.Cells.Internal.Rendering
{
	internal class DPIUtil
	{
		static readonly float gStandardDpi = 96.0f;
		static float	gDpi		= 0.0f;
		static readonly Object gDpiLock	= new Object();

        internal static float StandardDpi { get { return gStandardDpi; } }

		internal static float GetDPI()
		{
			if( gDpi == 0.0f )
			{
				lock( gDpiLock )
				{
					if( gDpi == 0.0f )
					{
						gDpi = GetDPIInternal();
					}
				}
			}
			return gDpi;
		}

		/// <summary>
		/// Returns false once a value exists, so a DPI already read by GetDPI cannot be replaced.
		/// </summary>
		internal static bool SetDPI( float dpi )
		{
			if( gDpi == 0.0f )
			{
				lock( gDpiLock )
				{
					if( gDpi == 0.0f )
					{
						gDpi = dpi;
						return true;
					}
				}
			}
			return false;
		}

		private static float GetDPIInternal()
		{
			try
			{
				using (System.Drawing.Bitmap b = new System.Drawing.Bitmap(1, 1))
				{
					using (System.Drawing.Graphics g = System.Drawing.Graphics.FromImage(b))
					{
						float dpi = g.DpiX;
						return dpi;
					}
				}
			}
			catch
			{
			}
			// Any GDI+ failure falls back to 96.
			return gStandardDpi;
		}
	}
}
