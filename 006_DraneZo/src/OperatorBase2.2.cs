using DraneZo;
using System;

/// <summary>
/// Represents a common base class for optional content elements.
/// </summary>
internal abstract class OperatorBase2
{
    /// <summary>
    /// The output object that contains current element.
    /// </summary>
    protected OwnerSource owner;

    /// <summary>
    /// Name of the element.
    /// </summary>
    protected string description;

    // The unique identifier of current element.
    private readonly int index;

    /// <summary>
    /// Saves properties to resources.
    /// </summary>
    /// <param name="visitor">Resource collector.</param>
    [elc(true)]
    public abstract void Accept(Visitor visitor);

    /// <summary>
    /// Initializes a new instance of the <see cref="OperatorBase2"/> class.
    /// </summary>
    /// <param name="owner">The output object that contains current element.</param>
    /// <param name="index">The unique identifier, or zero to take one from the owner.</param>
    protected OperatorBase2(OwnerSource owner, int index)
    {
        this.owner = owner;
        // Zero means take the identifier from owner.ckaj(), and owner is only used for that case.
        // GetKind and the name generator are virtual and run here, before any derived constructor
        // body. Overrides must not rely on fields a derived class sets.
        this.index = (index == 0) ? owner.ckaj() : index;
        if (HasLocation())
            description = __naccee66f8866abf0c0261f77();
    }

    /// <summary>
    /// Gets output object that contains current element.
    /// </summary>
    /// <value>The owner.</value>
    internal OwnerSource Owner()
    {
        OperatorBase2 
            element = this;
        OwnerSource 
            value = element.owner;
        return value;
    }

    /// <summary>
    /// Gets unique identifier of current element.
    /// </summary>
    /// <value>The unique identifier of current element.</value>
    internal int Index()
    {
        OperatorBase2 
            element = this;
        int 
            value = element.index;
        return value;
    }


    /// <summary>
    /// Returns string for cache index.
    /// </summary>
    internal string DescribeIndex()
    {
        // For example, index 7 gives "[7_cache]".
        return string.Format("[{0}_cache]", index);
    }

    /// <summary>
    /// Gets flag indicates that object is optional .
    /// </summary>
    /// <value><c>true</c> if object is optional ; otherwise, <c>false</c>.</value>
    internal bool HasLocation()
    {
        OperatorBase2 
            element = this;
        bool 
            value = (element.GetKind() != Kind.Default);
        return value;
    }

    /// <summary>
    /// Gets the name of the element.
    /// </summary>
    internal string Description()
    {
        // The name is generated on first request when it is empty and the kind is not Default, and
        // then kept. For the Default kind the stored value is returned as is, which may be null.
        if (string.IsNullOrEmpty(description) && HasLocation())
            description = __naccee66f8866abf0c0261f77();
        return description;
    }

    /// <summary>
    /// Gets the type of element group.
    /// </summary>
    /// <value>The type attribute.</value>
    internal virtual Kind GetKind()
    {
        return Kind.Default;
    }

    /// <summary>
    /// Generates unique name of group.
    /// </summary>
    /// <returns>The unique name of group.</returns>
    protected virtual string __naccee66f8866abf0c0261f77()
    {
        // Throws InvalidOperationException for the Default kind.
        if (!HasLocation())
            throw new InvalidOperationException("This api is intended for optional content only");

        // A stored name, even an empty one, is returned without generating a new one.
        if (description != null)
            return description;
        // The counter from owner.ckal() is shifted by one, so a count of 0 gives "MC_<kind>_L1".
        return string.Format("MC_{0}_L{1}", KindFormatter.fdxy(GetKind()), owner.ckal().fdxj(GetKind()) + 1);
    }

    /// <summary>
    /// Determines the entry for the element.
    /// </summary>
    /// <returns>
    /// The entry, or <c>null</c> if there is none.
    /// </returns>
    protected Entry LookupEntry()
    {
        OperatorBase2
            element = this;
        // Returns null unless owner.ckak().eibe() is true. Otherwise the entry is looked up by
        // Index() with 0 as the second argument.
        if (!element.owner.ckak().eibe())
            return null;

        Layout 
            layout = owner.ckar();
        Entry 
            entry = layout.bayz(Index(), 0);
        return entry;
    }
}
