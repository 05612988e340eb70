/// <summary>
/// Factory limited to LZMA sources that hands LzmaArchiveConverter2 to its base. The constructor is
/// private, so instances are obtained only through Create.
/// </summary>
internal sealed class LzmaLoader : ConverterFactoryBase
{
	private LzmaLoader(GalnoRas.Conversion.ConverterSettings settings)
		: base(settings, typeof(LzmaArchiveConverter2))
	{
	}
	public static readonly System.Collections.Generic.IEnumerable<GalnoRas.Conversion.FileTypes.FileType> CanLoad = new GalnoRas.Conversion.FileTypes.FileType[]
	{
		GalnoRas.Conversion.FileTypes.CompressionFileType.Lzma
	};
	public static LzmaLoader Create(GalnoRas.Conversion.ConverterSettings settings)
	{
		return new LzmaLoader(settings);
	}
}
