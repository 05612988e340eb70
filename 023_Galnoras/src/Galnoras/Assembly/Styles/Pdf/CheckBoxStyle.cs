using System.Drawing;


namespace Galnoras.Assembly.Styles.Pdf
{
	/// <summary>
	/// Represents Pdf CheckBox style, containing border and backgound color.
	/// </summary>
	public sealed class CheckBoxStyle : IBackgroundColorStyle, IBorderStyle, ICheckBoxStyle
	{
	    /// <summary>
	    /// Null means no width was set. Zero and negative values are stored as given, with no range
	    /// check.
	    /// </summary>
	    private int? _borderWidth;
	    private Color _borderColor;
	    /// <summary>
	    /// Both colors default to Color.Empty until set, so IsEmpty shows which ones the caller
	    /// chose.
	    /// </summary>
	    private Color _backgroundColor;
		/// <summary>
		/// Creates new instance of CheckBoxStyle class.
		/// </summary>
		public CheckBoxStyle()
		{ }

		/// <summary>
		/// Border width in Pixels to be set to a Pdf CheckBox.
		/// </summary>
		public int? BorderWidth
        {
            get
            {
                return this._borderWidth;
            }
			set
            {
				this._borderWidth = value;
			}
        }

		/// <summary>
		/// Border color which is to be set to a Pdf CheckBox.
		/// </summary>
		public Color BorderColor
        {
            get
            {
                return this._borderColor;
            }
			set
            {
				this._borderColor = value;
			}
        }

		/// <summary>
		/// Background color to be set to a Pdf CheckBox.
		/// </summary>
		public Color BackgroundColor
        {
            get
            {
                return this._backgroundColor;
            }
			set
            {
				this._backgroundColor = value;
			}
        }
	}
}
