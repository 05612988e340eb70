/*
 * Sequence-start node that adds a hidden flag and a FlowMode to a FontEntry2 built from
 * credentials, a font and two Triplets. IsVisible is the negation of the hidden flag, Category is
 * fixed at 1, and Accept passes the node to the visitor's Visit method.
 */
using System;

internal sealed class SequenceNode2 : FontEntry2
{
    #region Constructors and Destructors

    /// <summary>
    /// The hidden flag and owner are set only here, and their setters are private, so both stay
    /// fixed for the node's lifetime.
    /// </summary>
    public SequenceNode2(Credentials credentials, DefaultFont font, bool hidden,
               FlowMode owner, Triplet first,
               Triplet second) :
                   base(credentials, font, first, second)
    {
        this.SetHidden(hidden);
        this.SetOwner(owner);
    }

    #endregion

    #region Fields and Properties

    public override int Category
    {
        get
        {
            return 1;
        }
    }

    internal override YamlEventType StartType
    {
        get
        {
            return YamlEventType.SequenceStart;
        }
    }

    internal bool IsHidden()
    {
        return this.hidden;
    }

    private void SetHidden(bool value)
    {
        this.hidden = value;
    }

    public override bool IsVisible
    {
        get
        {
            return ! (this.IsHidden());
        }
    }

    internal FlowMode GetOwner()
    {
        return this.owner;
    }

    private void SetOwner(FlowMode value)
    {
        this.owner = value;
    }

    #endregion

    #region Methods

    public override string ToString()
    {
        return String.Format(StringTable5.Lookup(-843754168), this.GetCredentials(), this.GetFont(), this.IsHidden(), 
                             this.GetOwner());
    }

    public override void Accept(IVisitor4 visitor)
    {
        visitor.Visit(this);
    }

    #endregion

    private bool hidden;

    private FlowMode owner;
}
