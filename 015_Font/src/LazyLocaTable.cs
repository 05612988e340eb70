/*
 * Presents loca offsets that are recomputed lazily from a glyph cache. Attach subscribes to glyph
 * add, change and removal events, and any of these marks the offsets stale. The next read of
 * Offsets rebuilds them, and each entry is the running total of the original byte lengths of
 * earlier glyphs that the cache's mae accepts. Attach must run before Offsets is read, because the
 * rebuild reads the font's cache.
 */
using System;
using Aspose.Font.TtfTables;

internal sealed class LazyLocaTable : TtfLocaTable, IGlyphAddHandler, IGlyphChangeHandler, IGlyphRemovalHandler
{
	private GlyphCachingTtfFont font;

	private object @lock = new object();

	private bool calculate = true;

	private TtfLocaTable.OffsetsList calculatedOffsets;

	private TtfLocaTable originalTable;

	public override TtfLocaTable.OffsetsList Offsets
	{
		get
		{
			this.CalculateOffset();
			return this.calculatedOffsets;
		}
	}

	internal LazyLocaTable(TtfLocaTable table) : base(table.njf(), 0u, 0u, 0u)
	{
		// The list is sized like the original table and holds zeros until the first read of
		// Offsets computes it.
		this.calculatedOffsets = new TtfLocaTable.OffsetsList(table.Offsets.Count);
		for (int i = 0; i < table.Offsets.Count; i++)
		{
			this.calculatedOffsets.Add(0u);
		}
		this.originalTable = table;
	}

	internal void Attach(GlyphCachingTtfFont font)
	{
		this.font = font;
		font.GetGlyphIdList().mor.Add(this);
		font.GetGlyphIdList().mos.Add(this);
		font.GetGlyphIdList().mot.Add(this);
	}

	private void CalculateOffset()
	{
		// This check runs without the lock so that reads of offsets that are still current skip
		// locking.
		if (!this.calculate)
		{
			return;
		}
		lock (this.@lock)
		{
			// Checked again under the lock because another thread may have finished the rebuild
			// while this one waited.
			if (this.calculate)
			{
				uint num = 0u;
				for (int i = 0; i < this.calculatedOffsets.Count; i++)
				{
					// Example: with original offsets {0,10,30,45} and only glyph 1 accepted, the
					// result is {0,0,20,20}.
					this.calculatedOffsets[i] = num;
					if (this.font.GetGlyphCache().mae(i))
					{
						this.calculatedOffsets[i] = num;
						uint num2 = this.originalTable.Offsets[i];
						uint num3 = this.originalTable.Offsets[i + 1] - num2;
						num += num3;
					}
				}
				this.calculate = false;
			}
		}
	}

	void IGlyphRemovalHandler.drw(object sender, GlyphEventArgs e)
	{
		lock (this.@lock)
		{
			// Handlers only mark the offsets stale; the actual work waits for the next read of
			// Offsets.
			this.calculate = true;
		}
	}

	void IGlyphChangeHandler.hdc(object sender)
	{
		lock (this.@lock)
		{
			this.calculate = true;
		}
	}

	void IGlyphAddHandler.fgs(object sender, GlyphEventArgs e)
	{
		lock (this.@lock)
		{
			this.calculate = true;
		}
	}
}
