using System.Drawing;

namespace Aspose.Cells.Internal.Rendering
{
	/// <summary>
	/// Summary description for GdiConst.
	/// </summary>
	internal class GdiConst
	{
        #region Default Value

		/// <summary>
		/// The default resolution value(Sytems Resources: Display,setting->Font Size).
		/// </summary>
		public const float DefaultWmfResolution = 96F;
		
        /// <summary>
		/// Default font in graphics device interface.
		/// </summary>
		public const string DefaultFont = "Microsoft Sans Serif";
		
        /// <summary>
		/// Default font size.
		/// </summary>
		public const float DefaultFontSize = 12F;
		
        /// <summary>
		/// Default bound rectagle
		/// </summary>
		public static RectangleF DefaultMetafileBounds
		{
			// This is a 1024 by 1024 square at the origin. RectangleF is a struct, so callers get
			// their own copy.
			get{ return new RectangleF( 0F, 0F, 1024F, 1024F );  }
		}

		/// <summary>
		/// Default DefaultViewportExt
		/// </summary>
		public static SizeF DefaultViewportExt
		{
			// The height is negative. The sign of a viewport extent sets the direction of the y
			// axis in the mapping.
			get{ return new SizeF( 1024F, -1024F ); }
		}
		
        #endregion 

        #region Private Constructor

		/// <summary>
		/// Prevent create a GdiConst object.
		/// </summary>
		private GdiConst()
		{
		}

        #endregion
	}
}
