/// <summary>
/// Holds an optional table index, where -1 means none; the index is parsed from text after its
/// first two characters and is written back by ToString. When attached to a render context, it
/// builds a colour table from the context's colour profile, sized from the index but never below 2.
/// With no index set it copies the profile's existing table instead. Either way, the result is
/// installed on the profile and on a second object reached through the same context.
/// </summary>
internal sealed class IndexedItem4 : ValueBase3 {
	internal int index = -1;

	public IndexedItem4() { }

	[System.Runtime.CompilerServices.SpecialName]
	public override string GetPrefix() => StringTable5.Lookup(-844776411);

	public int GetIndex() {
		return this.index;
	}

	public void SetIndex(int a) {
		this.index = a;
	}

	/// <summary>
	/// Only text longer than two characters sets the index; for example, "xx8" gives 8, and shorter
	/// text leaves the index as it was. int.Parse throws on a non-numeric remainder, and the method
	/// always returns 0.
	/// </summary>
	public override int ParseIndex(string a) {
		if (a.Length > 2) {
			this.index = int.Parse(a.Substring(2));
		}
		return 0;
	}

	public override void Attach(RenderContext2 a) {
		ColorProfile b = a.__nb905b5d755922750d24dffae().__nf30f7ecb67ba3ba157d32a2a();

		if (this.index > -1) {
			int c = this.index;
			// Indexes 0 and 1 are raised to 2, so the smallest table ever built has size 2.
			if (this.index < 2)
				c = 2;

			ColorTableBase d = LutCodec.CreateForSize(c, b.__na16e68cc72638f7344908b4a(), b.__n781032869c4b613dabeb21ed(), b.__nee01ce3975d7b5169aae9b7d(), b.__n7de0acb364684cac2162f5f1(), b.__nef2c259d1376ab05fd574a63(), b.__na042c31eb5e75ec7a19e5a0c());

			b.__nb3cd3c5e671bebb6edf96a32(d);
			a.__nb905b5d755922750d24dffae().__n2c355e0cc2712561acb4a6d4().__nb3cd3c5e671bebb6edf96a32(d);
		} else {
			ColorTableBase e = LutCodec.CopyOf(b);

			b.__nb3cd3c5e671bebb6edf96a32(e);
			a.__nb905b5d755922750d24dffae().__n2c355e0cc2712561acb4a6d4().__nb3cd3c5e671bebb6edf96a32(e);
		}
	}

	public override string ToString() {
		if (this.index > -1)
			return StringTable5.Lookup(-844776411) + this.index.ToString() + StringTable5.Lookup(-844749501);
		return StringTable5.Lookup(-844203988);
	}
}
