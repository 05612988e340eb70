using System.Drawing;

namespace DraneZo
{
	/// <summary>
	/// This class represents a watermark. Allows to set an image and specify its position relative to origin
	/// </summary>
	/// <remarks>
	/// If  <see cref="P:DraneZo.Watermark.Available" /> property is false then the image will not be added.
	/// </remarks>
	public class Watermark
	{
		private readonly System.Drawing.Image _image;

		/// <summary>
		/// Watermark position relative to document pages origin (left bottom corner).
		/// </summary>
		private readonly DraneZo.Rectangle _position;

		/// <summary>
		/// The image may be null; Available is then false and the watermark is not added.
		/// </summary>
		public Watermark(System.Drawing.Image image, DraneZo.Rectangle rect)
		{
			_image = image;
			_position = rect;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="T:DraneZo.Watermark" /> class. Image with size equal to image size and zero position.
		/// </summary>
		/// <param name="image">Image.</param>
		public Watermark(System.Drawing.Image image)
		{
			_image = image;
			// The image must not be null here, since its size is read. The rectangle runs from the
			// origin to the image size; a 200×100 image gives (0,0)-(200,100).
			_position = new DraneZo.Rectangle(0.0, 0.0, image.Width, image.Height, true);
		}

		/// <summary>
		/// Gets the image.
		/// </summary>
		/// <value>The image.</value>
		public System.Drawing.Image Image => _image;

		/// <summary>
		/// Gets the position.
		/// </summary>
		/// <value>The position.</value>
		public DraneZo.Rectangle Position => _position;

		/// <summary>
		/// Gets a value indicating whether this <see cref="T:DraneZo.Watermark" /> is available. 
		/// Watermark will not be added if it is not available
		/// </summary>
		/// <value><c>true</c> if available; otherwise, <c>false</c>.</value>
		public bool Available => _image != null;
	}
}
