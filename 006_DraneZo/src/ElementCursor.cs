/*
 * Carries cursor state in one of two forms. The first is an element with values cached from it
 * through Accessors: its context value, its collection, its default enablement, and whether its
 * owner document is inactive. The second is a mode-only state holding a Kind, a label or a
 * StepExpression. Instances come from the NewState overloads and are refreshed in place by the
 * Update overloads, which set the cached fields together so they stay consistent with Element. A
 * nested ResourceBase subclass creates instances and clears them when matched.
 */
using System.Runtime.CompilerServices;

internal sealed partial class ElementCursor
{
    public static readonly ValueHolder6<ElementCursor> Pool;

    public Element6 Element;
    public TextBoundary Category;
    public Kind ItemKind;
    public bool HasMode;
    public NullableText Label;
    internal StepExpression Source;
    internal bool IsDetached;
    internal ComponentKey Layout;
    internal ItemSet5 Items;
    internal bool IsVisible;
    internal ChainWriter Theme;
    internal SelectorNode Brush;

    /// <summary>
    /// element must be non-null, since its OwnerDocument is read; IsDetached is the negation of
    /// Accessors.IsActive for that document.
    /// </summary>
    private ElementCursor(Element6 element, TextBoundary category)
    {
        Element = element;
        Category = category;
        Layout = Accessors.GetContextValue(Element);
        Items = Accessors.GetCollection(Element);
        IsVisible = Accessors.IsDefaultEnabled(Element);
        IsDetached = !Accessors.IsActive(element.OwnerDocument);
    }
    /// <summary>
    /// Mode-only constructors leave Element and its cached fields unset and set HasMode to true.
    /// </summary>
    private ElementCursor(Kind kind)
    {
        ItemKind = kind;
        HasMode = true;
    }
    private ElementCursor(Kind kind, NullableText label)
    {
        ItemKind = kind;
        Label = label;
        HasMode = true;
    }
    /// <summary>
    /// A state built from a StepExpression always has Kind.FormField.
    /// </summary>
    private ElementCursor(StepExpression source)
    {
        Source = source;
        ItemKind = Kind.FormField;
        HasMode = true;
    }
    private ElementCursor(TextBoundary category)
    {
        Category = category;
    }
    public static ElementCursor NewState(Element6 element, TextBoundary category)
    {
        return new ElementCursor(element, category);
    }
    /// <summary>
    /// The category defaults to TextBoundary.Unknown.
    /// </summary>
    public static ElementCursor NewState(Element6 element)
    {
        return new ElementCursor(element, TextBoundary.Unknown);
    }
    public static ElementCursor NewState(TextBoundary category)
    {
        return new ElementCursor(category);
    }
    public static ElementCursor NewState(Kind kind)
    {
        return new ElementCursor(kind);
    }
    public static ElementCursor NewState(Kind kind, NullableText label)
    {
        return new ElementCursor(kind, label);
    }
    internal static ElementCursor NewState(StepExpression source)
    {
        return new ElementCursor(source);
    }
    /// <summary>
    /// Recomputes all four cached values for the new element but keeps the current Category.
    /// </summary>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public void Update(Element6 element)
    {
        Element = element;
        Layout = Accessors.GetContextValue(element);
        Items = Accessors.GetCollection(element);
        IsVisible = Accessors.IsDefaultEnabled(element);
        IsDetached = !Accessors.IsActive(element.OwnerDocument);
    }
    /// <summary>
    /// Same recomputation as the single-argument Update, and Category is replaced as well.
    /// </summary>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public void Update(Element6 element, TextBoundary category)
    {
        Element = element;
        Layout = Accessors.GetContextValue(element);
        Items = Accessors.GetCollection(element);
        IsVisible = Accessors.IsDefaultEnabled(element);
        IsDetached = !Accessors.IsActive(element.OwnerDocument);
        Category = category;
    }
    /// <summary>
    /// Copies the element and its cached values from another state without recomputing them;
    /// Category, ItemKind, HasMode, Label and Source are left as they were.
    /// </summary>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public void Update(ElementCursor state)
    {
        Element = state.Element;
        Layout = state.Layout;
        Items = state.Items;
        IsVisible = state.IsVisible;
        IsDetached = state.IsDetached;
    }
    /// <summary>
    /// Clears only Element and Category; the cached and mode fields keep their previous values
    /// until the next Update.
    /// </summary>
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    public void Reset()
    {
        Element = null;
        Category = TextBoundary.Unknown;
    }
    private sealed class ElementCursorPool : ResourceBase<ElementCursor>
    {
        public override ElementCursor Find()
        {
            return new ElementCursor();
        }

        /// <summary>
        /// Resets the state and always reports a match.
        /// </summary>
        public override bool Matches(ElementCursor state)
        {
            state.Reset();
            return true;
        }
    }
}
