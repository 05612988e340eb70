/*
 * A document producer for CPIO: it lists CompressionFileType.Cpio as the one type it can build,
 * and each Create call returns a new CpioArchiveSource.
 */
using GalnoRas.Conversion;
using GalnoRas.Conversion.Contracts;
using GalnoRas.Conversion.FileTypes;
using System.Collections.Generic;

internal sealed class CpioDocumentBuilder : DocumentProducer
{
	public CpioDocumentBuilder()
	{
	}

	public static readonly IEnumerable<FileType> CanBuild = new FileType[]
	{
		CompressionFileType.Cpio
	};

	public override IDocument Create()
	{
		return new CpioArchiveSource();
	}
}
