/*
 * Exposes an IFrameElement's frame properties to the binding layer through nine entries added in
 * RegisterAttributes. Eight are read-write: their getters wrap the element property with
 * CreateValue, and their setters coerce the incoming BindingValue with Convert.ChangeType. The
 * content-document entry is read-only; it wraps its node through ValueConverter, and a null node
 * gives a null BindingValue. Entry names come from StringTable lookups by integer key.
 */
using System;
using System.Text;

internal sealed class IFrameAttributeMap : BindingBase<IFrameElement>
{
    public override string MapName()
    {
        return StringTable.GetString(-74628089);
    }

    public override string MapDescription()
    {
        return StringTable.GetString(-74625644);
    }

    /// <summary>
    /// Each Add pairs a name, an access kind, a getter and a setter, and the ValueKind.Read entry
    /// passes null as its setter. The LongDesc and MarginWidth entries use inline lambdas that do
    /// the same string coercion as the other setters.
    /// </summary>
    protected override void RegisterAttributes(BindingContext<IFrameElement>.PropertyBuilder builder)
    {
        builder.Add(StringTable.GetString(-74628050), ValueKind.ReadWrite, GetFrameBorder, SetFrameBorder);
        builder.Add(StringTable.GetString(-74628004), ValueKind.ReadWrite, GetLongDesc, (IFrameElement frame, BindingValue value) => frame.LongDesc = (string)Convert.ChangeType(value.GetValue(), typeof(string)));
        builder.Add(StringTable.GetString(-74628017), ValueKind.ReadWrite, GetMarginHeight, SetMarginHeight);
        builder.Add(StringTable.GetString(-74627982), ValueKind.ReadWrite, GetMarginWidth, (IFrameElement frame, BindingValue value) => frame.MarginWidth = (string)Convert.ChangeType(value.GetValue(), typeof(string)));
        builder.Add(StringTable.GetString(-74890262), ValueKind.ReadWrite, GetName, SetName);
        builder.Add(StringTable.GetString(-74628000), ValueKind.ReadWrite, GetNoResize, SetNoResize);
        builder.Add(StringTable.GetString(-74627181), ValueKind.ReadWrite, GetScrolling, SetScrolling);
        builder.Add(StringTable.GetString(-74895094), ValueKind.ReadWrite, GetSrc, SetSrc);
        builder.Add(StringTable.GetString(-74627197), ValueKind.Read, GetContentDocument, null);
    }

    private BindingValue GetFrameBorder(IFrameElement element)
    {
        return CreateValue(element.FrameBorder);
    }

    private void SetFrameBorder(IFrameElement element, BindingValue value)
    {
        // ChangeType returns a string payload as is, turns null into a null string and turns
        // another IConvertible into its string form, so the integer 0 becomes "0"; a payload that
        // is not IConvertible throws InvalidCastException.
        element.FrameBorder = (string)Convert.ChangeType(value.GetValue(), typeof(string));
    }

    private BindingValue GetLongDesc(IFrameElement element)
    {
        return CreateValue(element.LongDesc);
    }

    private void SetLongDesc(IFrameElement element, BindingValue value)
    {
        element.LongDesc = (string)Convert.ChangeType(value.GetValue(), typeof(string));
    }

    private BindingValue GetMarginHeight(IFrameElement element)
    {
        return CreateValue(element.MarginHeight);
    }

    private void SetMarginHeight(IFrameElement element, BindingValue value)
    {
        element.MarginHeight = (string)Convert.ChangeType(value.GetValue(), typeof(string));
    }

    private BindingValue GetMarginWidth(IFrameElement element)
    {
        return CreateValue(element.MarginWidth);
    }

    private void SetMarginWidth(IFrameElement element, BindingValue value)
    {
        element.MarginWidth = (string)Convert.ChangeType(value.GetValue(), typeof(string));
    }

    private BindingValue GetName(IFrameElement element)
    {
        return CreateValue(element.Name);
    }

    private void SetName(IFrameElement element, BindingValue value)
    {
        element.Name = (string)Convert.ChangeType(value.GetValue(), typeof(string));
    }

    private BindingValue GetNoResize(IFrameElement element)
    {
        return CreateValue(element.NoResize);
    }

    private void SetNoResize(IFrameElement element, BindingValue value)
    {
        // This setter targets a value type: "True" or "false" parse, the integer 1 becomes true,
        // "yes" throws FormatException, and a null payload throws InvalidCastException because
        // null cannot become a bool.
        element.NoResize = (bool)Convert.ChangeType(value.GetValue(), typeof(bool));
    }

    private BindingValue GetScrolling(IFrameElement element)
    {
        return CreateValue(element.Scrolling);
    }

    private void SetScrolling(IFrameElement element, BindingValue value)
    {
        element.Scrolling = (string)Convert.ChangeType(value.GetValue(), typeof(string));
    }

    private BindingValue GetSrc(IFrameElement element)
    {
        return CreateValue(element.Src);
    }

    private void SetSrc(IFrameElement element, BindingValue value)
    {
        element.Src = (string)Convert.ChangeType(value.GetValue(), typeof(string));
    }

    private BindingValue GetContentDocument(IFrameElement element)
    {
        // A null document is returned as a null BindingValue rather than handed to
        // ValueConverter.Wrap, which receives the context from GetContext.
        DomNode2 node = element.ContentDocument;
        return node == null ? null : ValueConverter.Wrap(node, GetContext()).ToBindingValue();
    }
}
