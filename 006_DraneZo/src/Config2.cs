using System.Text;

internal static partial class Config2
{
	public static readonly Encoding TextEncoding = EncodingLookup.Utf8NoBomEncoding();

	public static readonly string DefaultName = StringDecoder2.GetString(1580374767);

	/// <summary>
	/// Reading this field runs the Lookup static constructor first, which in turn forces
	/// ActionKeys, MarkerKeys, CatalogKeys and Sentinels to initialize while Config2 itself is
	/// still initializing. Keep that in mind before adding fields here that those classes read.
	/// </summary>
	public static readonly NullableText DefaultKey = Config2.Lookup.ToKey(StringDecoder2.GetString(1580707054));
}
