/// <summary>
/// Collects values with one segment each into a growing int buffer, then builds a new
/// AnnotatedSequence over the source's base sequence. Values arrive through AddItem and AddItems,
/// through AppendTrailer, or through ResolveRules, which tries registry targets on copies of the
/// builder and then copies the consumed values. Build must come last: it limits the buffer to what
/// was written and rewinds it. If nothing was added, Build returns the source unchanged.
/// </summary>
internal sealed class SequenceBuilder : BaseTable {
	private int[] offsets;
	private IntBuffer values;
	private System.Collections.Generic.List<AnnotatedSequence.Segment> segments;
	/// <summary>
	/// Set from the source, and left false in builders made by the copy constructor, so copies
	/// never attach properties to segments.
	/// </summary>
	private bool annotate;

	public SequenceBuilder(AnnotatedSequence source, string label, string prefix, string suffix, IStringResolver2 resolver) : base(source, label, prefix, suffix, resolver) {
		values = IntBuffer.Create(source.GetValueCount());
		segments = new System.Collections.Generic.List<AnnotatedSequence.Segment>(source.GetValueCount());
		annotate = source.IsEnabled();
	}

	public SequenceBuilder(SequenceBuilder other) : base(other) {
		values = IntBuffer.Create(Count);
		segments = new System.Collections.Generic.List<AnnotatedSequence.Segment>(Count);
	}

	public void SetOffsets(int[] newOffsets) {
		offsets = newOffsets;
	}

	/// <summary>
	/// Returns 0 when no offsets are set or the index is out of range, rather than throwing.
	/// </summary>
	public int GetOffset(int index) {
		if (offsets == null) {
			return 0;
		}
		return index >= 0 && index < offsets.Length ? offsets[index] : 0;
	}

	/// <summary>
	/// Values and segments are appended together, so index i in the buffer pairs with segment i. A
	/// full buffer is doubled first.
	/// </summary>
	public void AddItem(int value, AnnotatedSequence.Segment segment, object property) {
		if (!values.HasRemaining()) {
			values = GrowBuffer(values);
		}
		values.Put(value);
		if (annotate && property != null) {
			segment.AddProperty(PropertyName, property);
		}
		segments.Add(segment);
	}

	/// <summary>
	/// newSegments must be at least as long as newValues; each value is paired with the segment at
	/// the same index.
	/// </summary>
	public void AddItems(int[] newValues, AnnotatedSequence.Segment[] newSegments, object property) {
		int index = 0;
		int count = newValues.Length;
		while (index < count) {
			AddItem(newValues[index], newSegments[index], property);
			index++;
		}
	}

	public AnnotatedSequence Build() {
		int count = values.GetPosition();
		if (count <= 0) {
			return Source;
		}
		values.SetLimit(count);
		values.Rewind();
		return new AnnotatedSequence(Source.GetBaseSequence(), values, segments);
	}

	public bool Accept(NamedMatcher matcher) {
		PushMatcher(matcher);
		bool accepted = matcher.Accepts(this);
		PopMatcher();
		return accepted;
	}

	/// <summary>
	/// Returns true whenever slots is non-empty, even if no target was accepted. In that case
	/// consumed stays 0 and nothing is copied or skipped. Each target runs on a fresh copy, and a
	/// later accepted result overwrites consumed. Example: Count 10, Position 4 and offset 0 give
	/// remaining 6, so a result of 8 values consumes 2.
	/// </summary>
	public bool ResolveRules(Registry.Slot[] slots, int offset) {
		int consumed, index;
		Registry.Slot slot;
		Registry.Target target;
		AnnotatedSequence result;
		int remaining = (Count - (Position + offset));
		consumed = 0;
		if (slots != null && slots.Length != 0) {
			for (index = 0; index < slots.Length; index++) {
				slot = slots[index];
				if (slot != null) {
					target = slot.GetTarget();
					if (target != null) {
						SequenceBuilder copy = new SequenceBuilder(this);
						result = target.Apply(copy, slot.GetIndex());
						if (TryAdvance(0, -1, result)) {
							consumed = (result.GetValueCount() - remaining);
						}
					}
				}
			}
			AddItems(
				CopyValues(
					0, consumed,
					false, null, null, null
				),
				CopySegments(
					0, consumed,
					false, null, null, null
				),
				null
			);
			Skip(consumed);
			return true;
		}
		return false;
	}

	public override void AppendTrailer() {
		base.AppendTrailer();
		int value = ReadValue();
		// A read value of 65535 is not added.
		if (value != 65535) {
			AddItem(value, GetCurrentSegment(), null);
		}
	}

	private static IntBuffer GrowBuffer(IntBuffer buffer) {
		IntBuffer grown = IntBuffer.Create(buffer.GetCapacity() * 2);
		// The old buffer is rewound so that PutBuffer copies it from its first value.
		buffer.Rewind();
		return grown.PutBuffer(buffer);
	}
}
