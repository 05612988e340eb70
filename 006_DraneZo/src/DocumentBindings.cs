/*
 * Maps a document node to read-only binding properties for its title, referrer, domain, URL, root
 * element and style sheets, plus one callable method that selects a node. Text properties go
 * straight through CreateValue. Node-valued ones are wrapped by ValueConverter with this binding's
 * context, or become null when nothing is there.
 */
using System;

internal sealed class DocumentBindings : BindingBase<DocumentNode2> {
    [System.Runtime.CompilerServices.SpecialName]
    public override string ElementName() {
        return StringTable.Get(-74618506);
    }
    [System.Runtime.CompilerServices.SpecialName]
    public override string ElementNamespace() {
        return StringTable.Get(-74624466);
    }
    protected override void RegisterMappings(BindingContext<DocumentNode2>.PropertyBuilder builder) {
        // Each property here is registered with a null setter, so none of the six can be written
        // through the binding.
        builder.AddProperty(StringTable.Get(-74895048), ValueKind.ReadOnly, new Func<DocumentNode2, BindingValue>(this.GetTitle), null);
        builder.AddProperty(StringTable.Get(-74629017), ValueKind.ReadOnly, (DocumentNode2 document) => CreateValue(document.Referrer), null);
        builder.AddProperty(StringTable.Get(-74628202), ValueKind.ReadOnly, new Func<DocumentNode2, BindingValue>(this.GetDomain), null);
        builder.AddProperty(StringTable.Get(-74618524), ValueKind.ReadOnly, new Func<DocumentNode2, BindingValue>(this.GetUrl), null);
        builder.AddProperty(StringTable.Get(-74618734), ValueKind.ReadOnly, new Func<DocumentNode2, BindingValue>(this.GetRootElement), null);
        builder.AddProperty(StringTable.Get(-74628160), ValueKind.ReadOnly, new Func<DocumentNode2, BindingValue>(this.GetStyleSheets), null);
        // A method receives its arguments as a BindingValue array and returns a single
        // BindingValue, unlike properties, which take only the document.
        builder.AddMethod(StringTable.Get(-74628106), new Func<DocumentNode2, BindingValue[], BindingValue>(this.SelectNode));
    }

    private BindingValue GetTitle(DocumentNode2 document)
    {
        return CreateValue(document.Title);
    }

    private BindingValue GetReferrer(DocumentNode2 document)
    {
        return CreateValue(document.Referrer);
    }

    private BindingValue GetDomain(DocumentNode2 document)
    {
        return CreateValue(document.Domain);
    }

    private BindingValue GetUrl(DocumentNode2 document)
    {
        return CreateValue(document.URL);
    }

    private BindingValue GetRootElement(DocumentNode2 document)
    {
        DomNode2 rootElement = document.RootElement;
        if (rootElement == null)
        {
            return null;
        }
        return ValueConverter.Create(rootElement, this.GetContext()).ToValue();
    }

    private BindingValue GetStyleSheets(DocumentNode2 document)
    {
        // The as-cast yields null both when there are no style sheets and when the value is not a
        // DomNode2, and either case returns null.
        DomNode2 styleSheets = (object)document.StyleSheets as DomNode2;
        if (styleSheets == null)
        {
            return null;
        }
        return ValueConverter.Create(styleSheets, this.GetContext()).ToValue();
    }

    private BindingValue SelectNode(DocumentNode2 document, BindingValue[] arguments)
    {
        // Expects at least two arguments: a BindingAdapter node first and a string path second.
        // Fewer arguments throw IndexOutOfRangeException, and objects of other types throw
        // InvalidCastException.
        BindingAdapter node = (BindingAdapter)arguments[0].GetObject();
        string path = (string)arguments[1].GetObject();
        // A result that is absent or not a DomNode2 becomes null instead of a wrapped value.
        DomNode2 result = (object)document.SelectNode(node, path) as DomNode2;
        if (result == null)
        {
            return null;
        }
        return ValueConverter.Create(result, this.GetContext()).ToValue();
    }
}
