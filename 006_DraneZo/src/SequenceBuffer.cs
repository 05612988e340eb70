/*
 * Collects output glyphs while a base sequence context walks a source GlyphSequence, then turns
 * them into a new sequence. Each glyph adds an index to a growable IntBuffer and its info to a
 * parallel list; MoveNext adds the current glyph, and Accept with rules copies whole matched runs.
 * Build returns the collected glyphs, or the source itself when nothing was collected.
 */
using System.Collections.Generic;

internal sealed class SequenceBuffer : SequenceContextBase
{
	private int[] indexMap;

	private IntBuffer indices;

	private List<GlyphSequence.GlyphInfo> infos;

	private bool keepProperties;

	public SequenceBuffer(GlyphSequence source, string script, string language, string feature, INameLookup lookup) : base(source, script, language, feature, lookup)
	{
		this.indices = IntBuffer.Create(source.Count());
		this.infos = new List<GlyphSequence.GlyphInfo>(source.Count());
		this.keepProperties = source.KeepsProperties();
	}

	/// <summary>
	/// A copy starts with empty buffers and no index map, and keepProperties stays false, so its
	/// entries never receive the property value.
	/// </summary>
	public SequenceBuffer(SequenceBuffer other) : base(other)
	{
		this.indices = IntBuffer.Create(base.Length);
		this.infos = new List<GlyphSequence.GlyphInfo>(base.Length);
	}

	public void SetIndexMap(int[] indexMap)
	{
		this.indexMap = indexMap;
	}

	public int GetIndex(int index)
	{
		// A missing map or out-of-range index yields 0: with map {4, 7}, index 1 gives 7 and index
		// 2 gives 0.
		bool flag = this.indexMap == null || index < 0 || index >= this.indexMap.Length;
		int result;
		if (flag)
		{
			result = 0;
		}
		else
		{
			result = this.indexMap[index];
		}
		return result;
	}

	public void AddEntry(int index, GlyphSequence.GlyphInfo info, object value)
	{
		bool flag = !this.indices.HasRemaining();
		if (flag)
		{
			this.indices = SequenceBuffer.Grow(this.indices);
		}
		this.indices.Put(index);
		bool flag2 = this.keepProperties && value != null;
		if (flag2)
		{
			info.SetProperty(base.PropertyKey, value);
		}
		this.infos.Add(info);
	}

	public void AddEntries(int[] indexes, GlyphSequence.GlyphInfo[] entries, object value)
	{
		for (int i = 0; i < indexes.Length; i++)
		{
			this.AddEntry(indexes[i], entries[i], value);
		}
	}

	public GlyphSequence Build()
	{
		int position = this.indices.GetPosition();
		bool flag = position > 0;
		GlyphSequence result;
		if (flag)
		{
			// Limiting to the written position keeps unused capacity out of the new sequence.
			this.indices.SetLimit(position);
			this.indices.Rewind();
			result = new GlyphSequence(base.Source.GetFont(), this.indices, this.infos);
		}
		else
		{
			result = base.Source;
		}
		return result;
	}

	public bool Accept(ISequenceVisitor visitor)
	{
		this.Enter(visitor);
		bool result = visitor.Visit(this);
		this.Leave();
		return result;
	}

	public bool Accept(LookupTable.Rule[] rules, int count)
	{
		// Glyphs after the current window: with Length 10, Offset 2 and count 3 this is 5, so a
		// matched result of 8 glyphs gives consumed 3.
		int remaining = base.Length - (base.Offset + count);
		int consumed = 0;
		bool flag = rules != null && rules.Length != 0;
		if (flag)
		{
			for (int i = 0; i < rules.Length; i++)
			{
				LookupTable.Rule rule = rules[i];
				bool flag2 = rule != null;
				if (flag2)
				{
					LookupTable.Action action = rule.GetAction();
					bool flag3 = action != null;
					if (flag3)
					{
						GlyphSequence sequence = action.Apply(new SequenceBuffer(this), rule.GetInput());
						// Each matching rule overwrites consumed, so the last match wins; with no
						// match consumed stays 0 and true is still returned.
						bool flag4 = this.Matches(0, -1, sequence);
						if (flag4)
						{
							consumed = sequence.Count() - remaining;
						}
					}
				}
			}
			int[] array = this.CollectIndices(0, consumed, false, null, null, null);
			GlyphSequence.GlyphInfo[] entries = this.CollectInfos(0, consumed, false, null, null, null);
			this.AddEntries(array, entries, null);
			this.Skip(consumed);
			return true;
		}
		return false;
	}

	public override void MoveNext()
	{
		base.MoveNext();
		ushort index = this.CurrentIndex();
		// A current index of 65535 adds no entry.
		bool flag = index != 65535;
		if (flag)
		{
			this.AddEntry((int)index, this.CurrentInfo(), null);
		}
	}

	private static IntBuffer Grow(IntBuffer buffer)
	{
		int capacity = buffer.GetCapacity();
		// Capacity doubles, for example from 8 to 16, and the old entries are copied in front.
		int count = capacity * 2;
		IntBuffer result = IntBuffer.Create(count);
		buffer.Rewind();
		return result.Append(buffer);
	}
}
