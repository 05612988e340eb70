/*
 * Pairs a required SequenceWrapper3 with an optional DrawingPartWrapper and emits them as a one-
 * or two-element DerSequence when opened. FromObject maps null to null, returns an existing
 * IFilter unchanged, and otherwise converts through Asn1Collection.
 */
using System;

internal sealed class IFilter : WritableContent {
	private readonly SequenceWrapper3 primary;

	private readonly DrawingPartWrapper secondary;

	public IFilter(SequenceWrapper3 primary)
		: this(primary, null) {
	}

	public IFilter(SequenceWrapper3 primary, DrawingPartWrapper secondary) {
		if (primary == null) {
			throw new ArgumentNullException(StringTable.xjd(-301987918));
		}
		this.primary = primary;
		this.secondary = secondary;
	}

	public static IFilter FromObject(object value) {
		if (value == null) {
			return null;
		}
		if (value is IFilter result) {
			return result;
		}
		return new IFilter(Asn1Collection.FromObject(value));
	}

	/// <summary>
	/// FromReference and FromAltReference differ only in which Asn1Collection reader builds the
	/// primary part; neither sets a secondary.
	/// </summary>
	public static IFilter FromReference(CellRangeExpression expression, bool isExplicit) {
		return new IFilter(Asn1Collection.FromStream(expression, isExplicit));
	}

	public static IFilter FromAltReference(CellRangeExpression expression, bool isExplicit) {
		return new IFilter(Asn1Collection.FromStreamOptional(expression, isExplicit));
	}

	public SequenceWrapper3 GetPrimary() {
		return primary;
	}

	public DrawingPartWrapper GetSecondary() {
		return secondary;
	}

	public override BinaryObject Open() {
		// When secondary is null it is left out of the sequence rather than encoded.
		if (secondary != null) {
			return new DerSequence(primary, secondary);
		}
		return new DerSequence(primary);
	}
}
