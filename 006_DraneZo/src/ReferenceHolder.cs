/*
 * Document element that holds exactly one ReferenceTarget. A target is required at construction,
 * and ReadXml can replace it by parsing an XML attribute. GetReference and SetReference both check
 * access first, then resolve the target on every read and write. In copies, a deep copy duplicates
 * the target or reattaches it when it is a TypeMarker. A shallow copy shares the same target
 * object.
 */
using System;
using System.Xml;

internal sealed partial class ReferenceHolder : ReferenceBase
{
    private ReferenceTarget reference;

    internal ReferenceHolder(Document document, ReferenceTarget target) : base(document)
    {
        // A null target is rejected with ArgumentException before AttachReference runs.
        if (target == null)
        {
            throw new ArgumentException(String.Format(StringTable.Lookup(-1427681955), StringTable.Lookup(-1427147036), StringTable.Lookup(-1427627157)));
        }
        reference = AttachReference(target);
    }

    internal override void ReadXml(XmlElement element)
    {
        // The reference is parsed from an attribute against the owning document before the base
        // class reads the rest of the element.
        reference = ReferenceTarget.Parse(OwnerDocument, XmlHelper.GetAttribute(element, StringTable.Lookup(-1427147036), true));
        base.ReadXml(element);
    }

    internal override void Accept(IVisitor visitor)
    {
        visitor.VisitReference(this);
    }

    public ReferenceTarget GetReference()
    {
        VerifyAccess();
        reference.EnsureResolved();
        return reference;
    }

    public void SetReference(ReferenceTarget value)
    {
        VerifyAccess();
        // The value is resolved before it is stored, so a resolve that throws leaves the previous
        // reference in place.
        value.EnsureResolved();
        reference = value;
    }

    internal override void Prepare()
    {
        // Called only for its access check and resolving step; the returned reference is
        // discarded.
        GetReference();
        base.Prepare();
    }

    public ReferenceHolder Clone()
    {
        return (ReferenceHolder) Copy(true, OwnerDocument);
    }

    internal override IElement CreateCopy(bool deep, Document document)
    {
        VerifyAccess();
        // The copy starts from the document-only constructor, and one of the branches below then
        // fills its reference.
        var copy = new ReferenceHolder(document);
        if (deep)
        {
            copy.MergeFrom(this);
        }
        else
        {
            copy.CopyFieldsFrom(this);
        }
        copy.CopyStateFrom(this);
        return copy;
    }

    internal override void CopyFieldsFrom(IElement source)
    {
        reference = ((ReferenceHolder) source).reference;
    }

    internal override void MergeFrom(IElement source)
    {
        var other = (ReferenceHolder) source;
        // A TypeMarker is reattached through GetReference, which resolves it first; any other
        // target is duplicated with Copy.
        if (!(other.reference is TypeMarker))
        {
            reference = other.reference.Copy();
        }
        else
        {
            reference = AttachReference(other.GetReference());
        }
    }

    internal override void Finish()
    {
        // The reference is finished before the base element finishes.
        reference.Finish();
        base.Finish();
    }
}
