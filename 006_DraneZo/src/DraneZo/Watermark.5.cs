using System.Drawing;

namespace DraneZo
{
	/// <summary>
	///     Provides capabilities for work with watermark.
	///     <example>Please find below the code sample that have to be used for watermarking.</example>
	///     <code>
	/// // Open an existing document
	/// Document doc = new Document(@"input.pdf");
	/// 
	/// // Create watermark object with existing bitmap image
	/// Watermark w = new Watermark(new Bitmap(@"img1.png"));
	/// 
	/// // Invoke AddWatermark method with watermark object as a parameter
	/// doc.Pages.AddWatermark(w);
	/// 
	/// // Save updated document
	/// doc.Save(@"output.pdf");
	/// </code>
	/// </summary>
	public class Watermark
	{
		private readonly System.Drawing.Image _image;

		private readonly Rectangle _position;

		/// <exclude />
		/// <param name="image">Image</param>
		/// <param name="rect">Rectangle. The image will be centered in rect.</param>
		public Watermark(System.Drawing.Image image, Rectangle rect)
		{
			// The rectangle is stored as given, without any check against the image size.
			_image = image;
			_position = rect;
		}

		/// <exclude />
		/// <param name="image">Image</param>
		public Watermark(System.Drawing.Image image)
		{
			_image = image;
			// The default area runs from the origin to the image's pixel size, e.g. a 200x100
			// image gives (0, 0)-(200, 100). A null image throws here, so Available can be false
			// only through the other constructor.
			_position = new Rectangle(0.0, 0.0, image.Width, image.Height, true);
		}

		/// <value>
		///     The image.
		/// </value>
		public System.Drawing.Image Image => _image;

		/// <value>
		///     The position.
		/// </value>
		public Rectangle Position => _position;

		/// <value>
		///     Indicates that the image is available.
		/// </value>
		public bool Available => _image != null;
	}
}
