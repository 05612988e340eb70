/*
 * Reads a character map that skips two header values and stores a first code and a count, then
 * that many glyph ids. MapCharacter returns the id at code minus firstCode, or 0 when the code is
 * below or beyond the range.
 */
using System.Collections.Generic;

namespace DraneZo;

internal sealed class GlyphMapTable : sxp
{
	private ushort[] glyphIds;

	private uint firstCode;

	private uint entryCount;

	internal override void __nfad59f3d34e4d035fe07af8f(kcw reader)
	{
		reader.cvay();
		reader.cvay();
		firstCode = reader.cvay();
		entryCount = reader.cvay();
		List<ushort> ids = new List<ushort>();
		for (long i = 0; i < entryCount; i++)
		{
			ids.Add(reader.cvax());
		}
		glyphIds = ids.ToArray();
		base.__nfad59f3d34e4d035fe07af8f(reader);
	}

	public override uint MapCharacter(uint code)
	{
		if (code < firstCode)
		{
			return 0u;
		}
		if (code - firstCode >= entryCount || code - firstCode >= (uint)glyphIds.Length)
		{
			return 0u;
		}
		return glyphIds[code - firstCode];
	}
}
