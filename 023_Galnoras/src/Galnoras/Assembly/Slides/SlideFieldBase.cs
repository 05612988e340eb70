using System.Drawing;

namespace Galnoras.Assembly.Slides {
	/// <summary>
	/// Represents a Presentation field, containing coordinates and slide number.
	/// </summary>
	public abstract class SlideFieldBase : FieldBase
	{
		/// <summary>
		/// Starts as an empty RectangleF, and SlideNumber starts at 0, until a caller sets them.
		/// </summary>
		private RectangleF _rectangle;
		private int _slideNumber;

		/// <summary>
		/// The internal constructor keeps derivation inside this assembly, so outside code can only
		/// use concrete field types such as TextField.
		/// </summary>
		internal SlideFieldBase() { }

		/// <summary>
		/// Gets/sets a fields coordinates on a slide.
		/// </summary>
		public RectangleF Rect
        {
            get
            {
                return _rectangle;
            }
			set
            {
				_rectangle = value;
			}
        }
		/// <summary>
		/// Gets/sets the slide number where a field should be put.
		/// </summary>
		public int SlideNumber
        {
            get
            {
                return _slideNumber;
            }

			set
			{
			    _slideNumber = value;
			}
        }
	}
}
