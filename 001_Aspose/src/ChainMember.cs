/*
 * Pairs an object identifier with a content value, both required, and on Open writes them as a DER
 * sequence with the identifier first.
 */
using System;

sealed partial class ChainMember : WritableContent
{
    #region Fields (2) 

    private readonly ObjectIdentifier identifier;
    private readonly WritableContent content;

    #endregion Fields 

    #region Constructors (2) 

    public ChainMember(string identifier, WritableContent content) : this(new ObjectIdentifier(identifier), content)
    {
    }

    public ChainMember(ObjectIdentifier identifier, WritableContent content)
    {
        // A null for either argument throws at construction, so GetFirst, GetSecond and Open can
        // rely on both being set.
        this.identifier = identifier ?? throw (new ArgumentNullException(StringTable.xjd(-301988088)));
        this.content = content ?? throw (new ArgumentNullException(StringTable.xjd(-301988091)));
    }

    #endregion Constructors 

    #region Methods (6) 

    /// <summary>
    /// Null gives null, and an existing ChainMember is returned as is rather than wrapped again.
    /// Anything else is converted through Asn1Collection.FromObject.
    /// </summary>
    public static ChainMember Create(object source)
    {
        if (source == null)
        {
            return null;
        }

        ChainMember member = source as ChainMember;
        return member != null ? 
        member : new ChainMember(Asn1Collection.FromObject(source));
    }

    public static ChainMember Create(CellRangeExpression source, bool explicitly)
    {
        return new ChainMember(Asn1Collection.FromStream(source, explicitly));
    }

    /// <summary>
    /// Differs from Create only in reading the stream through FromStreamOptional instead of
    /// FromStream.
    /// </summary>
    public static ChainMember CreateAlternate(CellRangeExpression source, bool explicitly)
    {
        return new ChainMember(Asn1Collection.FromStreamOptional(source, explicitly));
    }

    public ObjectIdentifier GetFirst()
    {
        return this.identifier;
    }

    public WritableContent GetSecond()
    {
        return this.content;
    }

    public override BinaryObject Open()
    {
        return new DerSequence(this.identifier, this.content);
    }

    #endregion Methods 
}
