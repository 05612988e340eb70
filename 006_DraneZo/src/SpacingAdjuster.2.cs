/*
 * Adjusts per-glyph values in the current pce, but only when its font value is a qec. Each list
 * entry whose value passes the 0.1 check near zero is skipped. The others map to the glyph at the
 * start code plus the entry's position, and each glyph is handled only once. The geometry
 * provider's status decides the action: Unsupported marks the font for a rebuild, and other
 * non-None statuses may replace the value with the glyph height. Only a rebuild leads to a further
 * call at the end.
 */
using System.Collections.Generic;

internal sealed class SpacingAdjuster : wzi
{
	public override void Execute()
	{
		pce info = ftsr.cruj.__n47374bb8d67390a364efe25c() as pce;
		// It returns early when the font, the list or either int is missing, with int.MinValue
		// counting as missing for the ints.
		if (info == null || info.__n47374bb8d67390a364efe25c() == null || info.__n2025f4462cd530cd9572f90b() == null || info.__n0b4f4f8302a7b1437f8e45f2() == int.MinValue || info.__n054cd939c5972906e73b6e71() == int.MinValue)
		{
			return;
		}
		if (!(info.__n47374bb8d67390a364efe25c() is qec))
		{
			return;
		}
		List<Glyph> list = new List<Glyph>();
		amu action = amu.None;
		IGeometryProvider provider = wwd.fstk(info.__n47374bb8d67390a364efe25c(), ftsr, ftss);
		for (int i = 0; i < info.__n2025f4462cd530cd9572f90b().Count; i++)
		{
			double num = info.__n2025f4462cd530cd9572f90b()[i].__nfedc32de14c9e98b94e4ced2().__n5fdad451373aa703f211ac75();
			if (StreamUtility.eixu(num, 0.0, 0.1))
			{
				continue;
			}
			// The glyph code is the start value plus the position i, cast to ushort.
			Glyph glyph = info.__n47374bb8d67390a364efe25c().__nc9c6642f82fc3822518e3876().__nd94b312c1530c792173ce8fa((ushort)(info.__n0b4f4f8302a7b1437f8e45f2() + i));
			// A later entry that maps to a glyph already seen is skipped, so only the first one
			// can change.
			if (!(glyph == null) && !list.Contains(glyph))
			{
				list.Add(glyph);
				nce status = provider.GetStartPoint(glyph, num);
				if (status != nce.None)
				{
					if (status == nce.Unsupported)
					{
						action = amu.Rebuild;
					}
					else
					{
						double height = FontLookup.ajgv(info.__n47374bb8d67390a364efe25c(), glyph);
						// The height replaces the value only if eixu(height, -1.0, 0.1) is false,
						// ajgu(num, height) is false and the crum flag is set.
						if (!StreamUtility.eixu(height, -1.0, 0.1) && !FontLookup.ajgu(num, height) && ftsr.crum.__na01f3467d8b19d2d13ae2bdf())
						{
							info.__n2025f4462cd530cd9572f90b()[i].__nfedc32de14c9e98b94e4ced2().__n92f752b186094db6af8618ef(height);
							// Rebuild outranks Adjusted, so a later adjustment never clears a
							// rebuild already marked.
							if (action != amu.Rebuild)
							{
								action = amu.Adjusted;
							}
						}
					}
				}
			}
		}
		if (action == amu.Rebuild)
		{
			wut.frwy(info, info.__n47374bb8d67390a364efe25c(), ftsr);
		}
	}
}
