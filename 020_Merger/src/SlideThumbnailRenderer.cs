/*
 * Renders the selected slides of a presentation as thumbnail images, each saved to its own stream
 * in the style's image format. The image list is post-processed before it is returned.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Drawing;
using Aspose.Slides;

internal sealed class SlideThumbnailRenderer : NotePageExporterBase
{
	public SlideThumbnailRenderer()
	{
	}

	public List<PageImage2> Render(Stream stream, RenderOptions2 options)
	{
		PresentationLoader3 loader = new PresentationLoader3(options.GetFormat(), options.GetName());
		Presentation presentation = new PresentationLoader(stream, loader).document;
		SizeF slideSize = presentation.SlideSize.Size;
		Size size = new Size((int)slideSize.Width, (int)slideSize.Height);
		// Custom dimensions apply only when both are positive. For example, leading 800 with
		// trailing 0 keeps the slide's own size, truncated to whole pixels.
		if (options.GetLeading() > 0 && options.GetTrailing() > 0)
		{
			size = new Size(options.GetLeading(), options.GetTrailing());
		}
		List<PageImage2> images = new List<PageImage2>();
		foreach (int pageNumber in options.GetPages(((ICollection)presentation.Slides).Count))
		{
			// Page numbers are one-based, so the slide index is the page number minus one.
			Bitmap thumbnail = presentation.Slides[pageNumber - 1].GetThumbnail(size);
			Stream imageStream = new MemoryStream();
			thumbnail.Save(imageStream, ExportFormatMapper.GetImageFormat(options.GetStyle()));
			images.Add(new PageImage2(pageNumber, imageStream));
		}
		ResultPostProcessor.Process(images);
		return images;
	}
}
