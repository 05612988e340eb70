/*
 * Reads a raster image and records it as a single part numbered 1, sized by the image's width and
 * height in pixels, on top of the metadata that NoteLoader.CreateMetadata builds from the same
 * stream.
 */
using SelneNo;
using GalnoRas.Merger.Domain;
using System.Collections.Generic;
using System.IO;

internal sealed class ImageFileLoader : SlideGeneratorBase
{
	public ImageFileLoader()
	{
	}

	public FileMetadata ReadDocument(Stream documentStream, FileDescriptor o)
	{
		FileMetadata documentInfo = NoteLoader.CreateMetadata(documentStream, o);
		documentInfo.SetParts(new List<DocumentPart>());
		using (SelneNo.Image rasterImage = SelneNo.Image.Load(documentStream))
		{
			documentInfo.GetParts().Add(new DocumentPart(rasterImage.Width, rasterImage.Height, 1));
			documentInfo.SetPageCount(rasterImage.Height);
			documentInfo.SetVersion(rasterImage.Width);
		}
		return documentInfo;
	}
}
