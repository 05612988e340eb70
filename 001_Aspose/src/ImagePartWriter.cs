/*
 * Writes stored font maps and image entries as package parts into an ArchiveSource, on top of
 * PartBase. CreateNamedPart must be called before WriteText or WriteImage. Both record the name
 * produced by the base class as an Extension property on the current part's archive. WriteAllParts
 * turns each font map, with its key, and each image entry into a part added to the source.
 */
using System;

#pragma warning disable 1591

internal sealed class ImagePartWriter : PartBase
{
	private readonly ArchiveSource source;

	private PackagePart2 currentPart;

	internal ImagePartWriter(ArchiveSource source)
		: base("application/vnd.ms-excel.sheet.macroEnabled/12")
	{
		this.source = source;
	}

	internal override string WriteText(FontMetrics font)
	{
		string text = base.WriteText(font);
		currentPart.GetArchive().AddProperty("Extension", text, false);
		return text;
	}

	internal override PackageEntry WriteImage(byte[] data)
	{
		PackageEntry entry = base.WriteImage(data);
		currentPart.GetArchive().AddProperty("Extension", entry.GetName(), false);
		return entry;
	}

	internal override void WriteAllParts()
	{
		foreach (object key in GetFontMaps().Keys)
		{
			source.GetParts().Add(FontObfuscator.ObfuscateFont((CharacterMap)GetFontMaps()[key], (string)key));
		}
		foreach (object key2 in GetImageEntries().Keys)
		{
			PackagePart2 part = CreatePart((PackageEntry)GetImageEntries()[key2]);
			source.GetParts().Add(part);
		}
	}

	internal void CreateNamedPart(int index)
	{
		currentPart = new PackagePart2("xl/media/image" + NumberFormatter.FormatInt(index) + ".png", "image/png");
	}

	internal void AddCurrentPart()
	{
		source.GetParts().Add(currentPart);
	}

	/// <summary>
	/// The content type comes from the bytes, not from the entry name. Anything other than JPEG,
	/// PNG or TIFF throws InvalidOperationException, which ends WriteAllParts with the earlier
	/// parts already added.
	/// </summary>
	private static PackagePart2 CreatePart(PackageEntry entry)
	{
		Aspose.Cells.Drawing.ImageType imageType = ImageLoader.DetectImageType(entry.GetContent());
		PackagePart2 part = new PackagePart2(entry.GetName(), GetContentType(imageType));
		part.GetBuffer().Write(entry.GetContent(), 0, entry.GetContent().Length);
		return part;
	}

	private static string GetContentType(Aspose.Cells.Drawing.ImageType type)
	{
		return type switch
		{
			Aspose.Cells.Drawing.ImageType.Jpeg => "image/jpeg", 
			Aspose.Cells.Drawing.ImageType.Png => "image/png", 
			Aspose.Cells.Drawing.ImageType.Tiff => "image/tiff", 
			_ => throw new InvalidOperationException("Image type is not supported or unknown format."), 
		};
	}

	internal ArchiveSource GetPackage()
	{
		return source;
	}

	internal PackagePart2 GetCurrentPart()
	{
		return currentPart;
	}
}
