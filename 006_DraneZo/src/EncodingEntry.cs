/*
 * Resolves an encoding name to an EncodingEntry built from one of eight static pairs of code and
 * glyph-name arrays, and caches each result in a shared dictionary keyed by name. FromName checks
 * the cache first. On a miss it compares the name ordinally against eight decoded names. On a
 * match, Register builds and stores the entry, so later calls return that same instance.
 */
using System;
using System.Collections.Generic;

internal sealed partial class EncodingEntry : EncodingBase
{
	private static Dictionary<string, EncodingEntry> entries;
	private static int[] codes1;
	private static int[] codes2;
	private static int[] codes3;
	private static int[] codes4;
	private static int[] codes5;
	private static int[] codes6;
	private static int[] codes7;
	private static int[] codes8;
	private static string[] glyphNames1;
	private static string[] glyphNames2;
	private static string[] glyphNames3;
	private static string[] glyphNames4;
	private static string[] glyphNames5;
	private static string[] glyphNames6;
	private static string[] glyphNames7;
	private static string[] glyphNames8;

	public static EncodingEntry FromName(string name)
	{
		if (entries.ContainsKey(name))
		{
			return entries[name];
		}
		if (name == StringDecoder2.GetString(1580472397))
		{
			return Register(name, codes1, glyphNames1);
		}
		if (name == StringDecoder2.GetString(1580221948))
		{
			return Register(name, codes2, glyphNames2);
		}
		if (name == StringDecoder2.GetString(1579546274))
		{
			return Register(name, codes3, glyphNames3);
		}
		if (name == StringDecoder2.GetString(1581148388))
		{
			return Register(name, codes4, glyphNames4);
		}
		if (name == StringDecoder2.GetString(1580230329))
		{
			return Register(name, codes5, glyphNames5);
		}
		if (name == StringDecoder2.GetString(1581148301))
		{
			return Register(name, codes6, glyphNames6);
		}
		if (name == StringDecoder2.GetString(1580718664))
		{
			return Register(name, codes7, glyphNames7);
		}
		if (name == StringDecoder2.GetString(1581148967))
		{
			return Register(name, codes8, glyphNames8);
		}
		// A name matching none of the eight throws NotSupportedException with the name appended to
		// the message, and nothing is cached for it.
		throw new NotSupportedException(StringDecoder2.GetString(1579544909) + name);
	}

	private static EncodingEntry Register(string name, int[] codes, string[] glyphNames)
	{
		EncodingEntry entry = new EncodingEntry(name, codes, glyphNames);
		// Indexer assignment replaces any entry already stored under the name instead of throwing
		// on a duplicate.
		entries[name] = entry;
		return entry;
	}
}
