/*
 * Resolves a keyword-valued, non-inherited property through a static registry. The registry maps
 * both the short and the full name of each stream filter (AHx/ASCIIHexDecode, A85/ASCII85Decode,
 * Fl/FlateDecode, LZW/LZWDecode, CCF/CCITTFaxDecode, RL/RunLengthDecode) to catalog values. The
 * initial value is the AHx entry.
 */
using System.Runtime.CompilerServices;
internal sealed class PrimitiveTypeResolver : ResolverBase4
{
	private static Registry2<CssValue3> registry;

	[SpecialName]
	public override string GetKeyName()
	{
		return "CCITTFaxDecode";
	}

	[SpecialName]
	public override ValueKind2 GetValueType()
	{
		return ValueKind2.Keyword;
	}

	[SpecialName]
	public override bool IsInherited()
	{
		return false;
	}

	public override CssValue3 GetInitialValue()
	{
		return ValueCatalog.Palette.Ahx;
	}

	public override Registry2<CssValue3> GetRegistry()
	{
		return registry;
	}

	static PrimitiveTypeResolver()
	{
		// Filled once in the static constructor, so every instance reads the same table.
		registry = new Registry2<CssValue3>();
		registry.Register("AHx", ValueCatalog.Palette.Ahx);
		registry.Register("ASCIIHexDecode", ValueCatalog.Palette.AsciiHexDecode);
		registry.Register("A85", ValueCatalog.Palette.A85);
		registry.Register("ASCII85Decode", ValueCatalog.Palette.Ascii85Decode);
		registry.Register("Fl", ValueCatalog.Palette.Fl);
		registry.Register("FlateDecode", ValueCatalog.Palette.FlateDecode);
		registry.Register("LZW", ValueCatalog.Palette.Lzw);
		registry.Register("LZWDecode", ValueCatalog.Palette.LzwDecode);
		registry.Register("CCF", ValueCatalog.Palette.Ccf);
		registry.Register("CCITTFaxDecode", ValueCatalog.Palette.CcittFaxDecode);
		registry.Register("RL", ValueCatalog.Palette.Rl);
		registry.Register("RunLengthDecode", ValueCatalog.Palette.RunLengthDecode);
	}
}
