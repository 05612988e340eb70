/*
 * Holds a base node and a target, both required, plus optional and extra parts, and encodes all
 * four as a DER sequence in that order. Instances come from the constructors or from FromObject
 * and the FromFlagNode variants, which parse through Asn1Collection.
 */
using System;

internal sealed partial class EncryptionNodeInfo : WritableContent
{
    public EncryptionNodeInfo(BaseNodeType baseNode, ByteBuffer7 target) : this(baseNode, target, null, null)
    {
    }

    public EncryptionNodeInfo(BaseNodeType baseNode, ByteBuffer7 target, ConfigDefaults optional, ElementCollection3 extra)
    {
        // The first two arguments must not be null; optional and extra may be.
        this.baseNode = (baseNode ?? throw new ArgumentNullException("linkPointIndex"));
        this.target = (target ?? throw new ArgumentNullException("position"));
        this.optional = optional;
        this.extra = extra;
    }

    public static EncryptionNodeInfo FromObject(object obj)
    {
        // Null gives null, an existing instance is returned as it is, and any other object is
        // converted through Asn1Collection.FromObject.
        if (obj == null)
        {
            return null;
        }
        EncryptionNodeInfo result;
        if ((result = (obj as EncryptionNodeInfo)) == null)
        {
            result = new EncryptionNodeInfo(Asn1Collection.FromObject(obj));
        }
        return result;
    }

    public static EncryptionNodeInfo FromFlagNode(CellRangeExpression node, bool explicitly)
    {
        return new EncryptionNodeInfo(Asn1Collection.FromStream(node, explicitly));
    }

    public static EncryptionNodeInfo FromFlagNodeRaw(CellRangeExpression node, bool explicitly)
    {
        // Differs from FromFlagNode only in parsing with FromStreamOptional.
        return new EncryptionNodeInfo(Asn1Collection.FromStreamOptional(node, explicitly));
    }

    public BaseNodeType GetBaseNode()
    {
        return this.baseNode;
    }

    public ByteBuffer7 GetTargetNode()
    {
        return this.target;
    }

    public ConfigDefaults GetOptionalNode()
    {
        return this.optional;
    }

    public ElementCollection3 GetExtraNode()
    {
        return this.extra;
    }

    public override BinaryObject Open()
    {
        // Vector with capacity 4: baseNode and target come first, then optional under tag 0 with
        // flag true and extra under tag 1 with flag false.
        Asn1Vector vector = new Asn1Vector(4);
        vector.aguv(this.baseNode, this.target);
        vector.aguv(true, 0, this.optional);
        vector.aguv(false, 1, this.extra);
        return new DerSequence(vector);
    }

    private readonly BaseNodeType baseNode;

    private readonly ByteBuffer7 target;

    private readonly ConfigDefaults optional;

    private readonly ElementCollection3 extra;
}
