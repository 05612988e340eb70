using System.Drawing;

namespace Galnoras.Assembly.Styles.Pdf
{
	/// <summary>
	/// ImageStyle class is being used to set image replaceable style when working with Pdf documents.
	/// </summary>
	public sealed class ImageStyle : IBackgroundColorStyle, IBorderStyle, IImageStyle
	{
	    /// <summary>
	    /// Both colors default to Color.Empty until set, so IsEmpty shows which ones the caller
	    /// chose.
	    /// </summary>
	    private Color _backgroundColor;
	    /// <summary>
	    /// Null means no width was set. Zero and negative values are stored as given, with no range
	    /// check.
	    /// </summary>
	    private int? _borderWidth;
	    private Color _borderColor;
		/// <summary>
		/// Creates instance of ImageStyle class.
		/// </summary>
		public ImageStyle() { }

		/// <summary>
		/// Gets/sets background color to be set to Image field.
		/// </summary>
		public Color BackgroundColor
        {
            get
            {
                return _backgroundColor;
            }
			set
            {
				_backgroundColor = value;
			}
        }

		/// <summary>
		/// Gets/sets border width in pixels to be set to Image field.
		/// </summary>
		public int? BorderWidth
        {
            get
            {
                return _borderWidth;
            }

		    set
            {
                _borderWidth = value;
            }
        }

		/// <summary>
		/// Gets/sets border color to be set to Image field.
		/// </summary>
		public Color BorderColor
        {
            get
            {
                return _borderColor;
            }
			set
            {
				_borderColor = value;
			}
        }
	}
}
