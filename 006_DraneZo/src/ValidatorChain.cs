using System;
using System.Xml;

/// <summary>
/// Determines the field type of a node, falling back to the next value in the chain.
/// </summary>
internal sealed class ValidatorChain : IXmpValue
{
    private readonly IXmpField _difGetAccess;
    private IXmpValue _inner;

    /// <summary>
    /// A null field throws, so the own-field check below always has a field.
    /// </summary>
    public ValidatorChain(IXmpField info)
    {
        if (info == null)
        {
            throw new ArgumentNullException(StringTable5.Lookup(-844121825));
        }
        _difGetAccess = info;
    }

    /// <summary>
    /// Returns the next value in the chain.
    /// </summary>
    public IXmpValue Clone()
    {
        // This returns the next link in the chain, not a copy.
        return _inner;
    }

    /// <summary>
    /// Sets the next value in the chain.
    /// </summary>
    public IXmpValue Merge(IXmpValue inner)
    {
        // Replaces any previous next link and returns this so calls can chain.
        _inner = inner;
        return this;
    }

    /// <summary>
    /// Gets the field type of the node.
    /// </summary>
    /// <param name="node">Node to examine.</param>
    /// <returns>Returns the field type.</returns>
    public DraneZo.XmpFieldType GetFieldType(XmlNode node)
    {
        // The own field is tried first, then each following link. Unknown is returned only when no
        // link matches. A chain that loops back on itself would recurse without end.
        if (_difGetAccess != null && this._difGetAccess.Matches(node))
        {
            return _difGetAccess.GetFieldType();
        }
        if (this.Clone() != null)
        {
            return this.Clone().GetFieldType(node);
        }

        return DraneZo.XmpFieldType.Unknown;
    }
}
