/*
 * Static tables built once when the type is first used. FontMetrics maps six names to NamedValue4
 * entries, each pairing the name with a second string, and three of these entries share the same
 * second argument. Encodings maps six names to TaggedName entries, one of which is built with an
 * extra argument of 1.
 */
using System.Collections.Generic;

internal sealed class StandardFontTable
{
	internal static Dictionary<string, NamedValue4> FontMetrics;

	internal static Dictionary<string, TaggedName> Encodings;

	static StandardFontTable()
	{
		FontMetrics = new Dictionary<string, NamedValue4>();
		Encodings = new Dictionary<string, TaggedName>();
		// Dictionary.Add throws on a repeated key, so the names in each table must be distinct. A
		// repeat would make the type initializer fail, and every later use of the type would
		// throw.
		FontMetrics.Add(StringDecoder2.GetString(1579452611), new NamedValue4(StringDecoder2.GetString(1579452611), StringDecoder2.GetString(1579320394)));
		FontMetrics.Add(StringDecoder2.GetString(1579451308), new NamedValue4(StringDecoder2.GetString(1579451308), StringDecoder2.GetString(1579320407)));
		FontMetrics.Add(StringDecoder2.GetString(1579451324), new NamedValue4(StringDecoder2.GetString(1579451324), StringDecoder2.GetString(1579320426)));
		FontMetrics.Add(StringDecoder2.GetString(1579451196), new NamedValue4(StringDecoder2.GetString(1579451196), StringDecoder2.GetString(1579320426)));
		FontMetrics.Add(StringDecoder2.GetString(1579458865), new NamedValue4(StringDecoder2.GetString(1579458865), StringDecoder2.GetString(1579320426)));
		FontMetrics.Add(StringDecoder2.GetString(1579453276), new NamedValue4(StringDecoder2.GetString(1579453276), StringDecoder2.GetString(1579320444)));
		Encodings.Add(StringDecoder2.GetString(1580720089), new TaggedName(StringDecoder2.GetString(1580720089)));
		Encodings.Add(StringDecoder2.GetString(1580921863), new TaggedName(StringDecoder2.GetString(1580921863), 1));
		Encodings.Add(StringDecoder2.GetString(1579455707), new TaggedName(StringDecoder2.GetString(1579455707)));
		Encodings.Add(StringDecoder2.GetString(1579455723), new TaggedName(StringDecoder2.GetString(1579455723)));
		Encodings.Add(StringDecoder2.GetString(1580670824), new TaggedName(StringDecoder2.GetString(1580670824)));
		Encodings.Add(StringDecoder2.GetString(1580374353), new TaggedName(StringDecoder2.GetString(1580374353)));
	}
}
