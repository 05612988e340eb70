/*
 * Adds a positive limit to the clause as one EnumBase child wrapping a single NodeGroup3 that
 * holds the value. It returns the same instance so calls can be chained; zero or a negative value
 * throws ArgumentException.
 */
using System;

internal sealed class LimitClause : IContainer, IRenderable3, IRenderable, INamed3
{
    public LimitClause WithLimit(int i)
    {
        if (i <= 0)
            throw new ArgumentException(String.Format(StringDecoder2.GetString(1581246271), (object)i));
        AddChildren(new Element3[]
        {
            new EnumBase(new ErrorDetail[] { new NodeGroup3(StringDecoder2.GetString(1581246401),
                                     new IndexedItem8(i), Array.Empty<Argument>()) })
        });
        return this;
    }
}
