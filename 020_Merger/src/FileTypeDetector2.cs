/*
 * Takes the file type from a FileStream's name extension, and falls back to reading the stream's
 * signature when the stream is not a FileStream or the extension gives FileType.Unknown.
 */
using GalnoRas.Merger.Domain;
using GalnoRas.Merger.Domain.Options;
using System.IO;

internal sealed class FileTypeDetector2 : FileTypeDetectorBase
{
	public FileTypeDetector2(IFileTypeDetector detector)
	  : base(detector)
	{
	}

	public override FileType DetectFileType(Stream s, ILoadOptions o)
	{
		if (s is FileStream fs)
		{
			FileType type = FileType.FromExtension(Path.GetExtension(fs.Name));
			if (type != FileType.Unknown)
			{
				return type;
			}
		}

		return GetFileTypeFromStreamSignature(s, o);
	}
}
