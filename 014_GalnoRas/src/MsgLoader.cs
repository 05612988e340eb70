/*
 * Factory bound to the email document loader and limited to MSG input; the constructor is private,
 * so instances come only from Create.
 */
using System.Collections.Generic;
using GalnoRas.Conversion;
using GalnoRas.Conversion.FileTypes;

internal sealed class MsgLoader : ConverterFactoryBase
{
	private MsgLoader(ConverterSettings settings) : base(settings, typeof(EmailDocumentLoader))
	{
	}

	public static readonly IEnumerable<FileType> CanLoad = new FileType[] { EmailFileType.Msg };

	public static MsgLoader Create(ConverterSettings settings)
	{
		return new MsgLoader(settings);
	}
}
