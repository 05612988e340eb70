using System.Drawing;
using Galnoras.Assembly.Interfaces;

namespace Galnoras.Assembly.Styles
{
	/// <summary>
	/// Defines the text style to work with Text Fields (except of text/plain templates). Includes only essential properties.
	/// </summary>
	public class Font : IFont
	{
	    /// <summary>
	    /// Null until set; the value is stored as given, with no check against installed fonts.
	    /// </summary>
	    private string _fontName;
	    private int? _fontSize;
	    /// <summary>
	    /// Defaults to Color.Empty, so an unset color can be told apart from a chosen one through
	    /// IsEmpty.
	    /// </summary>
	    private Color _fontColor;

		/// <summary>
		/// Creates new instance of Font class.
		/// </summary>
		public Font() { }

		/// <summary>
		/// Gets/sets field font name.
		/// </summary>
		public string FontName
        {
			get
			{
				return _fontName;
			}
			set
			{
				_fontName = value;
			}
		}

		/// <summary>
		/// Gets/sets a fonts size. Nullable value type in order to preserve templates default size and be able to determine when it was set or not.
		/// </summary>
		public int? FontSize
        {
            get
            {
                return _fontSize;
            }

		    set
            {
                _fontSize = value;
            }
        }

		/// <summary>
		/// Gets/sets a font color.
		/// </summary>
		public Color Color
        {
			get
			{
				return _fontColor;
			}
			set
			{
				_fontColor = value;
			}
		}
	}
}
