#if !NETFRAMEWORK

using System;
using Aspose.Cells.Drawing;
using Aspose.Cells.GridDesktop;
using Aspose.Cells.Internal;
using Aspose.Cells.Internal.Rendering;
using Aspose.Cells.Drawing;
using System.IO;
using System.Drawing.Imaging;

using SkiaSharp;
using Aspose.Cells.Internal.Drawing;

namespace System.Drawing
{
	internal sealed class Bitmap : Image
	{
		public override int Flags
		{
			get { 
				var flags = ImageFlags.None;
				if (_skBitmap.AlphaType== SKAlphaType.Premul || _skBitmap.AlphaType == SKAlphaType.Unpremul) {
					flags |= ImageFlags.HasAlpha;
				}
				switch (_skBitmap.ColorType ) {
					case SKColorType.Rgb565:
					case SKColorType.Argb4444:
					case SKColorType.Rgba8888:
					case SKColorType.Bgra8888:
					case SKColorType.RgbaF16:
						flags |= ImageFlags.ColorSpaceRgb;
						break;
					case SKColorType.Gray8:
						flags |= ImageFlags.ColorSpaceGray;
						break;
				}
				return (int)flags;
			}
		}
		public override int Width
		{
			get { return _skBitmap.Width; }
		}

		public override int Height
		{
			get { return _skBitmap.Height; }
		}

        public override PixelFormat PixelFormat
        {
            get
            {
				return SKColorTypeToPixelFormat(_skBitmap.ColorType, _skBitmap.AlphaType);
            }
        }

        public override Size Size
		{
			get { return new Size(_skBitmap.Width, _skBitmap.Height); }
		}

		static PixelFormat SKColorTypeToPixelFormat(SKColorType skColorType,SKAlphaType skAlphaType)
		{
			switch (skColorType) {
				case SKColorType.Unknown:
					return PixelFormat.Undefined;
				case SKColorType.Alpha8:
					return PixelFormat.Undefined;
				case SKColorType.Rgb565:
					return PixelFormat.Format16bppRgb565; 
				case SKColorType.Argb4444:
					return PixelFormat.Undefined; 
				case SKColorType.Rgba8888:
				case SKColorType.Bgra8888:
					if (skAlphaType == SKAlphaType.Opaque)
						return PixelFormat.Format32bppRgb;
					return PixelFormat.Format32bppArgb;
				case SKColorType.Gray8:
					return PixelFormat.Undefined; 
				case SKColorType.RgbaF16:
					return PixelFormat.Undefined; 
				default:
					return PixelFormat.Undefined;
			}
		}

		static void PixelFormatToSKColorType(PixelFormat pixelForamt,out SKColorType skColorType, out SKAlphaType sKAlphaType)
		{
			skColorType = SKColorType.Bgra8888;
			sKAlphaType = SKAlphaType.Unpremul;
			if (pixelForamt == PixelFormat.Format24bppRgb || pixelForamt == PixelFormat.Format32bppRgb) {
				sKAlphaType = SKAlphaType.Opaque;
			}
		}

		public Bitmap(string fileName):this(new MemoryStream(File.ReadAllBytes(fileName)))
		{ }

		public Bitmap(Stream stream)
		{
			var type = ImageHelper.GetImageType(stream);
			this._imageFormat = ImageUtililty.ImageTypeToImageFormat(type);
			if (type == ImageType.Tiff) {
				var ti = new CellsTiffReader().Load(stream, 0);
				_skBitmap = ti.SkBitmap;
				SetResolution(ti.HorizontalResolution, ti.VerticalResolution);
				return;
			}
			var data = SKData.Create(stream);
			_skBitmap = SKBitmap.Decode(data);
			if (_skBitmap == null) {
				var image = SKImage.FromEncodedData(data);
				_skBitmap = SKBitmap.FromImage(image);
			}
		}

		public Bitmap(Image image)
		{
			if (image is Metafile) {
				_imageFormat = ImageFormat.Png;
				_skBitmap = image.GetSKNative().Copy();
				return;
			}
			var bh = (Bitmap)image;
			this._imageFormat = bh._imageFormat;
			this._skBitmap = bh._skBitmap.Copy();
		}

		public Bitmap(Image image,int width,int height)
		{
			SKBitmap nativeBmp;
			if (image is Metafile) {
				_imageFormat = ImageFormat.Png;
				nativeBmp = image.GetSKNative();
			} else {
				var b = (Bitmap)image;
				this._imageFormat = b._imageFormat;
				nativeBmp = b._skBitmap;
			}
			var skInfo = nativeBmp.Info;
			skInfo.Width = width;
			skInfo.Height = height;
			this._skBitmap = nativeBmp.Resize(skInfo, SKFilterQuality.High);
		}

		public Bitmap(Image image, Size size) : this(image, size.Width, size.Height)
		{
		}

		public Bitmap(int width,int height):this(width,height,PixelFormat.Format32bppArgb)
		{ }

		public Bitmap(int width, int height,PixelFormat format)
		{
			PixelFormatToSKColorType(format, out var ct, out var at);
			this._skBitmap = new SKBitmap(width, height, ct, at);
			this._imageFormat = ImageFormat.MemoryBmp;
		}

		Bitmap(SKBitmap skBitmap)
		{
			_skBitmap = skBitmap;
		}

		static Color defaultTransparentColor=Color.LightGray;
		public new Color GetPixel(int x, int y)
		{
			var c = _skBitmap.GetPixel(x, y);
			return Color.FromArgb(c.Alpha, c.Red, c.Green, c.Blue);
		}

		public new void SetPixel(int x,int y,Color color)
		{
			_skBitmap.SetPixel(x, y, color.GetSKNative());
		}

		public new BitmapData LockBits(Rectangle rect, ImageLockMode flags, PixelFormat format)
		{
			var bitmapData = new BitmapData();
			bitmapData.Width = Width;
			bitmapData.Height = Height;
			bitmapData.Stride = (_skBitmap.RowBytes + 3) / 4 * 4;
			bitmapData.Scan0 = _skBitmap.GetPixels();
			return bitmapData;
		}

		public new void UnlockBits(BitmapData bitmapdata)
		{

		}
		public void MakeTransparent()
		{
			var transparentColor = defaultTransparentColor;
			
			if (Height > 0 && Width > 0)
				transparentColor = GetPixel(0, this.Size.Height - 1);

			if (transparentColor.A < 255)
			{
				
			}
			else
				MakeTransparent(transparentColor);
		}

		public void MakeTransparent(Color transparentColor)
		{
			if (RawFormat == System.Drawing.Imaging.ImageFormat.Icon)
			{
				throw new InvalidOperationException("Can not make icon tranparent");
			}
			for (int i = 0; i < Width; i++)
			{
				for (int j = 0; j < Height; j++)
				{
					var p = GetPixel(i, j);
					int fuzz = 15;
					if (Math.Abs(transparentColor.A - p.A) < fuzz &&
						Math.Abs(transparentColor.R - p.R) < fuzz &&
						Math.Abs(transparentColor.G - p.G) < fuzz &&
						Math.Abs(transparentColor.B - p.B) < fuzz
					)
					{
						SetPixel(i, j, Color.Transparent);
						}
				}
			}
		}
		private void MakeTransparent0(Color transparentColor)
		{
			if (this.RawFormat.Guid == System.Drawing.Imaging.ImageFormat.Icon.Guid)
			{
				throw new InvalidOperationException("Can not make icon tranparent");
			}

			Size size = this.Size;
			Bitmap bmp = null;
			Graphics g = null;
			try
			{
				bmp = new Bitmap(size.Width, size.Height, PixelFormat.Format32bppArgb);
				try
				{
					g = Graphics.FromImage(bmp);
					g.Clear(Color.Transparent);

					Rectangle rect = new Rectangle(0, 0, size.Width, size.Height);

					System.Drawing.Imaging.ImageAttributes attr = null;
					try
					{
						attr = new System.Drawing.Imaging.ImageAttributes();
						attr.SetColorKey(transparentColor, transparentColor);

						g.DrawImage(this, rect, 0, 0, size.Width, size.Height, GraphicsUnit.Pixel, attr);
					}
					finally
					{
						if (attr != null)
						{
							attr.Dispose();
						}
					}
				}
				finally
				{
					if (g != null)
					{
						g.Dispose();
					}
				}

				// copy fields of bmp to this object, then release bmp
				var tmp = GetSKNative();
				_skBitmap = bmp.GetSKNative();
				bmp._skBitmap = tmp;
			}
			finally
			{
				if (bmp != null)
				{
					bmp.Dispose();
				}
			}
		}
		public void SetResolution(float xDpi,float yDpi)
		{
			_dpiX = xDpi;
			_dpiY = yDpi;
		}

		public override  void Save(Stream stream, ImageFormat format)
		{
			var f = ImageFormatToSKEncodedImageFormat(format);
			if (f == SKEncodedImageFormat.Bmp) {
				SaveToBmp(stream);
				return;
			}
			if (f == SKEncodedImageFormat.Gif)
			{
				SaveToGif(stream);
				return;
			}
			_skBitmap.Encode(stream, f, 75);
		}

		public void SaveJpeg(Stream stream, int quality)
		{

			_skBitmap.Encode(stream, SKEncodedImageFormat.Jpeg, quality);
		}

		void SaveToBmp(Stream stream)
		{
			var w = Width;
			var h = Height;
			var dataSize = (uint)(w * h * 4);

			var bih = new Aspose.Cells.Internal.Rendering.BitmapInfoHeader();
			bih.Width = w;
			bih.Height = h;
			bih.Planes = 1;
			bih.BitCount = 32;
			bih.SizeImage = dataSize;

			var bfh = new Aspose.Cells.Internal.Rendering.BitmapFileHeader();
			bfh.OffBits = 54;
			bfh.Size = 54 + dataSize;

			var writer = new BinaryWriter(stream);
			bfh.Write(writer);
			bih.Write(writer);

			var pis = _skBitmap.Pixels;
			var len = pis.Length;
			for (var y = len - 1; y >= w - 1; y-= w)
			{
				var endx = y;
				var startx = y - w + 1;
				for (var x = startx; x <= endx; x++)
				{
					writer.Write((uint)pis[x]);
				}
			}
		}
		void SaveToGif(Stream stream)
		{
			AnimatedGifEncoder encoder = new AnimatedGifEncoder();
			encoder.Start(stream);
			encoder.AddFrame(this);
			encoder.Finish();
		}

		public override object Clone()
		{
			var c=new Bitmap(_skBitmap.Copy());
			c._imageFormat = _imageFormat;
			c._dpiX = _dpiX;
			c._dpiY = _dpiY;
			return c;
		}
        
		static SKEncodedImageFormat ImageFormatToSKEncodedImageFormat(ImageFormat format)
		{
			if (format.Equals(System.Drawing.Imaging.ImageFormat.Bmp))
				return SKEncodedImageFormat.Bmp;
			if (format.Equals(System.Drawing.Imaging.ImageFormat.Gif))
				return SKEncodedImageFormat.Gif;
			if (format.Equals(System.Drawing.Imaging.ImageFormat.Jpeg))
				return SKEncodedImageFormat.Jpeg;
			if (format.Equals(System.Drawing.Imaging.ImageFormat.Png))
				return SKEncodedImageFormat.Png;
			return SKEncodedImageFormat.Png;
		}
		public override SKBitmap GetSKNative()
		{
			return _skBitmap;
		}
		protected override void Dispose(bool disposing)
		{
			if (_skBitmap != null) {
				_skBitmap.Dispose();
				_skBitmap = null;
			}
			_imageData = null;
		}
	}

	abstract class Brush : ICloneable, IDisposable
	{
		public void Dispose()
		{
			Dispose(true);
		}

		protected virtual void Dispose(bool disposing)
		{
		}

		public virtual SKPaint GetSKNative()
		{
			throw new NotImplementedException("Should not run here");
		}
		public abstract object Clone();
	}
}
#endif
