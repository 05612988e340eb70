/*
 * Shrinks the images of a PDF document. ProcessDocument sets a per-page scale and passes each
 * page's content and resources to ProcessResources. That method re-encodes each image not seen
 * before, optionally downsampling it to maxDpi from the size it is drawn at, swaps in the result
 * only when it is smaller, then recurses once into each form. Ids of visited, replaced and
 * replacement objects persist across pages and forms, so an image shared between them is handled
 * once. When an encoding other than Unchanged is set, RecompressImages afterwards converts each
 * page image to that filter.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using DraneZo;
using DraneZo.Operators;
using DraneZo.Optimization;
using Bitmap = System.Drawing.Bitmap;
using Matrix = DraneZo.Matrix;
using Rectangle = DraneZo.Rectangle;

internal sealed class PdfImageOptimizer
{
	private ImageEncoding encoding;

	private bool downsampleEnabled;

	/// <summary>
	/// Maps an original image object id to its replacement, so a shared image gets the same
	/// replacement wherever it appears.
	/// </summary>
	private ImageMap<int, IActivatable> replacedImages = new ImageMap<int, IActivatable>();

	/// <summary>
	/// Maps a replacement id back to the original; a replacement met again is not encoded again.
	/// </summary>
	private ImageMap<int, IActivatable> replacementSources = new ImageMap<int, IActivatable>();

	private ImageMap<int, XForm> processedForms = new ImageMap<int, XForm>();

	/// <summary>
	/// Used as a set of visited image object ids; the value is always 1.
	/// </summary>
	private Dictionary<int, int> processedObjects = new Dictionary<int, int>();

	private int jpegQuality = 100;

	private int maxDpi = 6000;

	/// <summary>
	/// Equals 1/72, the same default ProcessDocument restores for each page; the dpi computed in
	/// ProcessResources is divided by it.
	/// </summary>
	private double pageScale = 1.3888888888888888E-02;

	public int GetJpegQuality()
	{
		return jpegQuality;
	}

	public void SetJpegQuality(int quality)
	{
		jpegQuality = quality;
	}

	public int GetMaxDpi()
	{
		return maxDpi;
	}

	public void SetMaxDpi(int dpi)
	{
		maxDpi = dpi;
	}

	public bool GetDownsampleEnabled()
	{
		return downsampleEnabled;
	}

	public void SetDownsampleEnabled(bool enabled)
	{
		downsampleEnabled = enabled;
	}

	public ImageEncoding GetEncoding()
	{
		return encoding;
	}

	public void SetEncoding(ImageEncoding value)
	{
		encoding = value;
	}

	private Bitmap ResizeBitmap(Bitmap source, int width, int height)
	{
		Bitmap result = new Bitmap(width, height);
		using (Graphics graphics = Graphics.FromImage(result))
		{
			graphics.InterpolationMode = InterpolationMode.Bicubic;
			graphics.DrawImage(source, 0f, 0f, width, height);
		}
		// new Bitmap(width, height) is 32bpp ARGB, so a 1bpp source is converted back after
		// scaling; the intermediate is disposed only if egvg returned another bitmap.
		if (source.PixelFormat == PixelFormat.Format1bppIndexed)
		{
			Bitmap converted = BitmapConverter.egvg(result);
			if (converted != result)
			{
				result.Dispose();
			}
			result = converted;
		}
		return result;
	}

	/// <summary>
	/// Tracks the current matrix through the operators, with GSave and GRestore pairing as a stack;
	/// a GRestore with nothing saved leaves the matrix as it is. Only the first Do of imageName
	/// counts, and the result is null when the image is never drawn.
	/// </summary>
	private Rectangle GetImageBounds(OperatorCollection operators, string imageName)
	{
		Stack<Matrix> states = new Stack<Matrix>();
		Matrix current = new Matrix();
		foreach (Operator item in operators)
		{
			if (item is ConcatenateMatrix)
			{
				current = current.Multiply((item as ConcatenateMatrix).Matrix);
			}
			if (item is GSave)
			{
				states.Push(current);
			}
			if (item is GRestore && states.Count > 0)
			{
				current = states.Pop();
			}
			if (item is Do && (item as Do).Name == imageName)
			{
				// For a rotation by t combined with scaling, |B*C|/(A*D) equals tan² t, so angle
				// is |t|; rotating back by it leaves the scale in A and D for the width and
				// height.
				double angle = Math.Atan(Math.Sqrt(Math.Abs(current.B * current.C) / (current.A * current.D)));
				Matrix unrotated = current.Multiply(Matrix.Rotation(0.0 - angle));
				return new Rectangle(0.0, 0.0, unrotated.A, unrotated.D, true);
			}
		}
		return null;
	}

	private ImageFilterType GetTargetFilterType()
	{
		switch (GetEncoding())
		{
		case ImageEncoding.Jpeg:
			return ImageFilterType.Jpeg;
		case ImageEncoding.Flate:
			return ImageFilterType.Flate;
		case ImageEncoding.Jpeg2000:
			return ImageFilterType.Jpeg2000;
		default:
			// Reached for Unchanged as well, so RecompressImages must only run with a concrete
			// encoding.
			throw new Exception(StringTable.bjbg(391801333));
		}
	}

	private void RecompressImages(Resources resources)
	{
		// Images is indexed from 1 here.
		for (int i = 1; i <= resources.Images.Count; i++)
		{
			XImage image = resources.Images[i];
			IActivatable imageObject = image.hcmp();
			if (image.FilterType != GetTargetFilterType())
			{
				MemoryStream stream = new MemoryStream();
				// The image is decoded to BMP and re-added at the same index with quality 100 in
				// the target filter.
				image.Save(stream, DraneZo.Drawing.ImageFormat.Bmp);
				if (resources.Images.hcoc(i, stream, 100, false, GetTargetFilterType(), 0, false).__n448f2079c7fe5dcee8770484() != image.hcmp().__n448f2079c7fe5dcee8770484())
				{
					new ImageLinkage((IObjectNode)imageObject, imageObject.__n448f2079c7fe5dcee8770484(), 0, (IDomElement)new NullValue());
				}
			}
		}
	}

	public void ProcessResources(OperatorCollection operators, Resources resources)
	{
		foreach (string name in resources.Images.Names)
		{
			IStyleMap xObjects = resources.GetDictionary()[StringTable.bjbg(391179508)].GetClassList();
			IActivatable imageObject = xObjects[name].GetOwnerNode();
			if (processedObjects.ContainsKey(imageObject.__n448f2079c7fe5dcee8770484()))
			{
				continue;
			}
			processedObjects[imageObject.__n448f2079c7fe5dcee8770484()] = 1;
			XImage image = resources.Images[name];
			// With downsampling off, images matched by these checks on hclv and hclr are left
			// untouched.
			if (!GetDownsampleEnabled())
			{
				if (image.hclv().Length != 0 && (image.hclv()[0] == StringTable.bjbg(391175318) || image.hclv()[0] == StringTable.bjbg(391588457)))
				{
					continue;
				}
				if (image.hclr().__n36edd7539fbb4dcfbb6cd2ee() != null)
				{
					INamedItem style = image.hclr().__n36edd7539fbb4dcfbb6cd2ee().GetStyle();
					if (style != null && (style.GetDescription() == StringTable.bjbg(391233469) || style.GetDescription() == StringTable.bjbg(392145794)) || image.hclr().__ndbb1f9b2180806e13f4b33cc() is ExcludedImageType)
					{
						continue;
					}
				}
			}
			if (replacedImages.ContainsKey(imageObject.__n448f2079c7fe5dcee8770484()))
			{
				// The image was already replaced through another resource, so this name is pointed
				// at the same replacement.
				IActivatable replacement = replacedImages[imageObject.__n448f2079c7fe5dcee8770484()];
				xObjects.__n0783c53e9a37692df8e4d273(name, replacement);
			}
			else if (!replacementSources.ContainsKey(imageObject.__n448f2079c7fe5dcee8770484()))
			{
				ImageHolder holder = new ImageHolder();
				holder.gqbr(GetJpegQuality());
				INamedItemCollection encoded;
				// Transparent images are re-encoded from PNG data and never downsampled.
				if (image.ContainsTransparency)
				{
					holder.gqbp(image.hclz(DraneZo.Drawing.ImageFormat.Png));
					encoded = XImageCollection.hcng(holder, resources.GetDictionary());
				}
				else
				{
					Bitmap bitmap = image.hclz();
					holder.gqbp(bitmap);
					if (GetDownsampleEnabled())
					{
						Rectangle bounds = GetImageBounds(operators, name);
						if (bounds != null)
						{
							// Example: 3000 px drawn 300 units wide with scale 1/72 gives 720 dpi;
							// with maxDpi 300, factor 2.4 cuts the width to 1250.
							double dpi = image.Width / bounds.Width / pageScale;
							if (dpi - maxDpi > 0.1)
							{
								double factor = dpi / maxDpi;
								int width = (int)(image.Width / factor);
								int height = (int)(image.Height / factor);
								// Each side is kept at least 1 pixel.
								Bitmap resized = ResizeBitmap(bitmap, (width > 0) ? width : 1, (height > 0) ? height : 1);
								holder.gqbp(resized);
							}
						}
					}
					// 1bpp bitmaps not already Flate-encoded go through hcni instead of the
					// generic encoder.
					if (holder.gqbo().PixelFormat == PixelFormat.Format1bppIndexed && image.FilterType != ImageFilterType.Flate)
					{
						encoded = XImageCollection.hcni(holder.gqbo() as Bitmap, resources.GetDictionary());
					}
					else
					{
						encoded = XImageCollection.hcng(holder, resources.GetDictionary());
					}
				}
				// The replacement is kept only when this value is smaller for the new encoding
				// than for the original; otherwise the image stays as it was.
				if (encoded.GetNamedItems().__nb4a861fed81b500395d30f6d() < image.hclp.GetNamedItems().__nb4a861fed81b500395d30f6d())
				{
					IActivatable replacement = MatrixFactory.fmaq((IObjectNode)resources.GetDictionary(), resources.GetDictionary().__n34a35bae0892907dd72cfa0a().__n418af38d3c63a91af377371d(), 0, (IDomElement)encoded);
					((IStyleMap)replacement.GetAttributes()).__n0783c53e9a37692df8e4d273(StringTable.bjbg(391531669), (IDomElement)new NameValue(name));
					xObjects.__n0783c53e9a37692df8e4d273(name, replacement);
					// The name now points at the new object; ResetImages follows, and both maps
					// record the pair so later pages reuse it.
					resources.ResetImages();
					replacedImages[imageObject.__n448f2079c7fe5dcee8770484()] = replacement;
					replacementSources[replacement.__n448f2079c7fe5dcee8770484()] = imageObject;
				}
			}
		}
		foreach (XForm form in resources.Forms)
		{
			// Each form is visited once by object id, with its own contents and resources but the
			// current page's scale.
			if (!processedForms.ContainsKey(form.hckd.__n448f2079c7fe5dcee8770484()))
			{
				processedForms[form.hckd.__n448f2079c7fe5dcee8770484()] = form;
				ProcessResources(form.Contents, form.GetResources());
			}
		}
	}

	public void ProcessDocument(Document document)
	{
		foreach (Page page in document.Pages)
		{
			// Reset per page so a page without its own value does not inherit the previous page's.
			pageScale = 1.3888888888888888E-02;
			if (page.gzvd.__n3e15d374cdc20d80cf71eaf3().__n22363421fb58fb0f912ad259() != null)
			{
				pageScale = page.gzvd.__n3e15d374cdc20d80cf71eaf3().__n22363421fb58fb0f912ad259().GetDocument().__n5c2737cf1193a1c66a73b93c() / 72.0;
			}
			ProcessResources(page.Contents, page.Resources);
			if (GetEncoding() != ImageEncoding.Unchanged)
			{
				RecompressImages(page.Resources);
			}
		}
	}

	public ImageMap<int, IActivatable> GetProcessedImages()
	{
		// Returns the live map, which keeps growing across ProcessDocument calls.
		return replacedImages;
	}
}
