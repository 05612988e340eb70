using System;
using System.Text;

/// <summary>
/// Wraps a TElement for writing and gates output through CheckCandidate. CheckCandidate turns the
/// element into a ValueNode. It gives a read-only named node when the element is null, lacks the
/// required class, or has no child other than GenericBlockElement. Otherwise it gives a
/// full-permission node holding the first other child as a FragmentElement. WriteToBuilder writes
/// nothing unless that node's HasChildAtLevel is true for the requested permission.
/// </summary>
internal sealed class ElementRule<TElement> : ElementWrapper<TElement> where TElement : Element3, new()
{
    #region Constructors

    private ElementRule(IDocumentWriter writer, TElement element) : base(element, writer)
    {
    }

    #endregion Constructors

    #region Properties

    internal override string TagName => StringResolver.GetString(-1069183824);

    #endregion Properties

    #region Methods

    internal static ElementRule<TElement> Create(IDocumentWriter writer, TElement element)
    {
        return new ElementRule<TElement>(writer, element);
    }

    internal static ValueNode<TElement> CheckCandidate(TElement candidate, string className)
    {
        if (candidate == null)
        {
            // A null candidate still yields a node, holding default(TElement), so callers always
            // get a result to query.
            return ValueNode<TElement>.CreateNamed(default(TElement), EditPermission.ReadOnly, StringResolver.GetString(-1069182990));
        }
        // A null or empty class name skips the class test entirely.
        if (!string.IsNullOrEmpty(className))
        {
            AttributeSet classes = candidate.GetAttributes().GetClassList();
            if (!classes.Contains(className))
            {
                return ValueNode<TElement>.CreateNamed(candidate, EditPermission.ReadOnly, StringResolver.GetString(-1069183997));
            }
        }
        // The predicate looks for the first child that is not a GenericBlockElement. A null result
        // is handled below as "no usable content".
        HtmlNode found = CollectionHelpers.Find<HtmlNode>(candidate.ChildElements, node => !(node is GenericBlockElement), null);
        ValueNode<TElement> result;
        if (found != null)
        {
            result = ValueNode<TElement>.Create(candidate, EditPermission.Full);
            // The found child must be a FragmentElement, or this cast throws InvalidCastException.
            result.AddChild(ValueNode<FragmentElement>.Create((FragmentElement)found, EditPermission.Full));
        }
        else
        {
            result = ValueNode<TElement>.CreateNamed(candidate, EditPermission.ReadOnly, StringResolver.GetString(-1069182990));
        }
        return result;
    }

    public override void WriteToBuilder(StringBuilder builder, EditPermission permission)
    {
        // TagName doubles as the class name the element must carry.
        if (!CheckCandidate(Element, TagName).HasChildAtLevel(permission))
        {
            return;
        }
        // Only blocks that exist and have neither a FirstChild nor an As wrapper satisfy this
        // predicate.
        Predicate<GenericBlockElement> isStandalone = block => block != null && block.FirstChild == null && block.As == null;
        this.WriteElements(builder, isStandalone);
    }

    #endregion Methods
}
