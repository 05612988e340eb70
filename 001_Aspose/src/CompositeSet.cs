/*
 * Extends PointEncoding with static Wrap factories and its own ASN.1 layout. BuildSequence emits
 * identifier, number and parameters, then Content inside a TaggedObject numbered TagNumber, whose
 * first flag is true only when TagNumber is 0.
 */
using System;

internal sealed class CompositeSet : PointEncoding {
	[Obsolete("Use 'FromVector' instead")]
	public CompositeSet(Asn1Vector vector) : base(vector) {
	}

	[Obsolete("Use 'FromSequence' instead")]
	public CompositeSet(Asn1Collection sequence) : base(sequence) {
	}

	public CompositeSet(ObjectIdentifier identifier, Asn1Integer number, Asn1Element parameters, CellRangeExpression expression) : base(identifier, number, parameters, expression) {
	}

	public CompositeSet(ObjectIdentifier identifier, Asn1Integer number, Asn1Element parameters, int tagNumber, BinaryObject content) : base(identifier, number, parameters, tagNumber, content) {
	}

	public static CompositeSet Wrap(Asn1Collection sequence) {
		return new CompositeSet(sequence);
	}

	public static CompositeSet Wrap(Asn1Vector vector) {
		return new CompositeSet(vector);
	}

	internal override Asn1Collection BuildSequence() {
		Asn1Vector vector = new Asn1Vector(4);
		vector.AddAll(new WritableContent[] { Identifier, Number, Parameters });
		vector.Add(new TaggedObject(TagNumber == 0, TagNumber, (WritableContent)Content));
		return new ArraySequence(vector);
	}

	/// <summary>
	/// Kind 3 goes to the base class. Any other kind slices a freshly built sequence through
	/// CreateVectorRange with 2 as its first argument.
	/// </summary>
	internal override IAppendable Slice(int kind, int start, int length) {
		if (3 == kind) {
			return base.Slice(kind, start, length);
		}
		return BuildSequence().CreateVectorRange(2, start, length);
	}
}
