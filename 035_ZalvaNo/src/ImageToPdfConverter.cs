/*
 * Turns one image file into a single-page PDF. The image is loaded and rotated from its EXIF
 * orientation tag. It is then drawn inside 10% margins on a page whose orientation and size come
 * from args.PageSetup, and saved to outputFile. Unmapped enum values fall back to portrait and
 * Letter.
 */
using System;
using System.Drawing;
using O2S.Components.PDF4NET;
using O2S.Components.PDF4NET.Graphics.Shapes;
using ZalvaNo.Mpd;

internal static class ImageToPdfConverter
{
/// <summary>
/// args.PageSetup must be set, because it is read without a null check.
/// </summary>
internal static void ConvertImage(ConvertArgs args, string sourceFile, string outputFile)
{
	using (Image image = Image.FromFile(sourceFile))
	{
		using (PDFDocument pdfdocument = new PDFDocument())
		{
			ImageToPdfConverter.ApplyExifOrientation(image);
			pdfdocument.SerialNumber = StringResolver.GetString(97331291);
			pdfdocument.PageOrientation = ImageToPdfConverter.ToPdfOrientation(args.PageSetup.PageOrientation);
			pdfdocument.PageSize = ImageToPdfConverter.ToPdfPageSize(args.PageSetup.PaperSize);
			O2S.Components.PDF4NET.PDFPage pdfpage = pdfdocument.AddPage();
			// Example: a page 600 wide has margins of 60, leaving 480. An 800-wide image is
			// limited to 480, while a 300-wide one keeps 300, so images are never enlarged.
			// KeepBoth keeps the aspect ratio within that box.
			double marginX = pdfpage.Width * 0.1;
			double marginY = pdfpage.Height * 0.1;
			double width = Math.Min(image.Width, pdfpage.Width - 2.0 * marginX);
			double height = Math.Min(image.Height, pdfpage.Height - 2.0 * marginY);
			using (Bitmap bitmap = new Bitmap(image))
			{
				PDFImage pdfImage = new PDFImage(bitmap, 0, PDFImageCompression.JPEG);
				pdfpage.Canvas.DrawImage(pdfImage, marginX, marginY, width, height, 0.0, PDFKeepAspectRatio.KeepBoth);
			}
			pdfdocument.Save(outputFile, true);
		}
	}
}

/// <summary>
/// 274 is the EXIF Orientation tag, and only the first byte of its value is read. The tag is
/// removed after rotating, so it no longer describes pixels that are already upright.
/// </summary>
private static void ApplyExifOrientation(Image img)
{
	const int propertyTagOrientation = 274;
	if (Array.IndexOf<int>(img.PropertyIdList, propertyTagOrientation) < 0)
	{
		return;
	}
	RotateFlipType rft = ImageToPdfConverter.ToRotateFlipType(img.GetPropertyItem(propertyTagOrientation).Value[0]);
	if (rft == RotateFlipType.RotateNoneFlipNone)
	{
		return;
	}
	img.RotateFlip(rft);
	img.RemovePropertyItem(propertyTagOrientation);
}

private static PDFPageOrientation ToPdfOrientation(PageOrientation orientation)
{
	switch (orientation)
	{
	case PageOrientation.Portrait:
		return PDFPageOrientation.Portrait;
	case PageOrientation.Landscape:
		return PDFPageOrientation.Landscape;
	}
	return PDFPageOrientation.Portrait;
}

private static PDFPageSize ToPdfPageSize(PaperSize size)
{
	switch (size)
	{
	case PaperSize.Letter:
		return PDFPageSize.Letter;
	case PaperSize.Legal:
		return PDFPageSize.Legal;
	case PaperSize.Executive:
		return PDFPageSize.Executive;
	case PaperSize.A3:
		return PDFPageSize.A3;
	case PaperSize.A4:
		return PDFPageSize.A4;
	case PaperSize.B4:
		return PDFPageSize.B4;
	case PaperSize.B5:
		return PDFPageSize.B5;
	case PaperSize.Tabloid:
		return PDFPageSize.Tabloid;
	}
	return PDFPageSize.Letter;
}

/// <summary>
/// Maps EXIF orientation values 1 to 8 to the rotation or flip that makes the image upright. Any
/// other value leaves the image unchanged.
/// </summary>
internal static RotateFlipType ToRotateFlipType(int orientation)
{
	switch (orientation)
	{
	case 1:
		return RotateFlipType.RotateNoneFlipNone;
	case 2:
		return RotateFlipType.RotateNoneFlipX;
	case 3:
		return RotateFlipType.Rotate180FlipNone;
	case 4:
		return RotateFlipType.Rotate180FlipX;
	case 5:
		return RotateFlipType.Rotate90FlipX;
	case 6:
		return RotateFlipType.Rotate90FlipNone;
	case 7:
		return RotateFlipType.Rotate270FlipX;
	case 8:
		return RotateFlipType.Rotate270FlipNone;
	default:
		return RotateFlipType.RotateNoneFlipNone;
	}
}
}
