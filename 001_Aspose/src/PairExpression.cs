internal sealed partial class PairExpression
    : WritableContent
{
    /// <summary>
    /// Both chains are fixed at construction and are written by Open in this order, left first.
    /// </summary>
    private readonly Chain left;
    private readonly Chain right;

    public PairExpression(Chain left, Chain right)
    {
        this.left = left;
        this.right = right;
    }

    public static PairExpression FromObject(
        object obj)
    {
        // Null in gives null out, and an existing PairExpression is returned as it is rather than
        // rebuilt.
        if (obj == null)
            return null;

        PairExpression existing = obj as PairExpression;
        if (existing != null)
            return existing;

        // Any other object is converted by Asn1Collection.FromObject and passed to the constructor
        // that takes a collection.
        return new PairExpression(Asn1Collection.FromObject(obj));
    }

    public static PairExpression FromSource(CellRangeExpression obj, bool explicitly)
    {
        return new PairExpression(Asn1Collection.FromStream(obj, explicitly));
    }

    public static PairExpression FromAlternate(CellRangeExpression taggedObject, bool declaredExplicit)
    {
        return new PairExpression(Asn1Collection.FromStreamOptional(taggedObject, declaredExplicit));
    }

	public Chain GetLeft()
	{
		return left;
	}

	public Chain GetRight()
	{
		return right;
	}

	public override BinaryObject Open()
	{
		// Left goes to slot 0 and right to slot 1 of a two-slot vector, so the DER sequence lists
		// them in that order.
		Asn1Vector vector = new Asn1Vector(2);
		vector.aguv(false, 0, left);
		vector.aguv(false, 1, right);
		return new DerSequence(vector);
	}
}
