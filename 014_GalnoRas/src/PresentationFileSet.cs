/*
 * Lists the twelve presentation formats this set can load, covering the PowerPoint and
 * OpenDocument variants. The constructor is private, so instances come only from Create, which
 * passes the settings to the base along with ProtectedPresentationLoader as the loader type.
 */
using System.Collections.Generic;
using GalnoRas.Conversion;
using GalnoRas.Conversion.FileTypes;


#nullable enable
internal sealed class PresentationFileSet : ConverterFactoryBase
{
	private PresentationFileSet(ConverterSettings settings)
		: base(settings, typeof(ProtectedPresentationLoader))
	{
	}

	public static readonly IEnumerable<FileType> CanLoad = new FileType[12]
	{
		PresentationFileType.Ppt,
		PresentationFileType.Pps,
		PresentationFileType.Pptx,
		PresentationFileType.Ppsx,
		PresentationFileType.Odp,
		PresentationFileType.Otp,
		PresentationFileType.Potx,
		PresentationFileType.Potm,
		PresentationFileType.Pptm,
		PresentationFileType.Ppsm,
		PresentationFileType.Pot,
		PresentationFileType.Fodp
	};

	public static PresentationFileSet Create(ConverterSettings settings)
	{
		return new PresentationFileSet(settings);
	}
}
