/*
 * Holds an optional algorithm identifier and two values built from byte arrays, and writes them
 * out as a DER sequence. Instances come from the byte-array constructors, or from the static
 * factories. The factories turn an object or a stream into a collection and hand it to a
 * constructor that takes the collection.
 */
using System;

internal sealed partial class AlgorithmParameters3 : WritableContent
{
    private readonly FunctionWrapper algorithm;
    private readonly BodyBlock firstValue;
    private readonly BodyBlock secondValue;

    /// <summary>
    /// Same as the three-argument form, with a null algorithm.
    /// </summary>
    public AlgorithmParameters3(byte[] first, byte[] second) : this(null, first, second)
    {
    }

    public AlgorithmParameters3(FunctionWrapper algorithm, byte[] first, byte[] second)
    {
        this.algorithm = algorithm;
        // Both byte arrays go through BigIntegerValue.bbqx, and the results are kept as BodyBlock
        // values.
        firstValue = BigIntegerValue.bbqx(first);
        secondValue = BigIntegerValue.bbqx(second);
    }

    /// <summary>
    /// A null input gives null, and an existing instance is returned as it is. Anything else is
    /// read as a collection by Asn1Collection.FromObject.
    /// </summary>
    public static AlgorithmParameters3 FromObject(object obj)
    {
        if (obj == null)
        {
            return null;
        }
        AlgorithmParameters3 parameters = obj as AlgorithmParameters3;
        if (parameters != null)
        {
            return parameters;
        }
        return new AlgorithmParameters3(Asn1Collection.FromObject(obj));
    }

    public static AlgorithmParameters3 FromEncoded(CellRangeExpression source, bool explicitly)
    {
        return new AlgorithmParameters3(Asn1Collection.FromStream(source, explicitly));
    }

    public static AlgorithmParameters3 FromSequence(CellRangeExpression source, bool explicitly)
    {
        return new AlgorithmParameters3(Asn1Collection.FromStreamOptional(source, explicitly));
    }

    public FunctionWrapper Algorithm()
    {
        return algorithm;
    }

    public BodyBlock FirstValue()
    {
        return firstValue;
    }

    public BodyBlock SecondValue()
    {
        return secondValue;
    }

    /// <summary>
    /// The algorithm is added with agux before the two values are added with aguv, so in the
    /// sequence it comes ahead of the first and second value.
    /// </summary>
    public override BinaryObject Open()
    {
        Asn1Vector vector = new Asn1Vector(3);
        vector.agux(algorithm);
        vector.aguv(firstValue, secondValue);
        return new DerSequence(vector);
    }

    public sealed class AttributeEntry : WritableContent
    {
        private readonly Asn1Integer number;
        private readonly ByteBuffer7 value;

        /// <summary>
        /// Both parts are required, and a null for either one throws ArgumentNullException.
        /// </summary>
        public AttributeEntry(Asn1Integer number, ByteBuffer7 value)
        {
            this.number = number ?? throw new ArgumentNullException(StringTable.xjd(-301976423));
            this.value = value ?? throw new ArgumentNullException(StringTable.xjd(-301976426));
        }
    }
}
