/*
 * Collects one ExportItem per visible package record and a body that describes the package's
 * extensions and columns. GetRules then exposes the header, the body and the items, in that order,
 * as named child nodes.
 */
using System.Collections.Generic;
using System.Linq;

internal sealed class ExportSectionBuilder : IStyleCatalog
{
    private ExtensionList _header;
    private SectionBody _body;

    private List<ExportItem> _items = new List<ExportItem>();

    public ExportSectionBuilder()
    {
    }

    public ExtensionList GetHeader()
    {
        return _header;
    }

    public void SetHeader(ExtensionList header)
    {
        _header = header;
    }

    public SectionBody GetBody()
    {
        return _body;
    }

    public void SetBody(SectionBody body)
    {
        _body = body;
    }

    public ExportItem[] GetItems()
    {
        // Returns a new array, so changes to it do not reach _items.
        return _items.ToArray();
    }

    public void Build(Document8 document)
    {
        SerializedPackage package = document.GetPackage();
        // Build never clears _items, so a second call appends every visible record again while
        // _body is replaced.
        foreach (Declaration declaration in package.GetRecords())
        {
            if (declaration.IsHidden())
            {
                continue;
            }

            ExportItem item = new ExportItem();
            item.Load(document, package, declaration);
            _items.Add(item);
        }

        _body = new SectionBody();
        // The body's extension list is sized from the header's extension value, cast to int.
        _body.SetExtensions(new ExtensionList((int) package.GetHeader().GetProperties().GetExtensions().GetValue()));
        for (int column = 0; column < package.GetHeader().GetProperties().GetColumns().GetList().Count; column++)
        {
            ExportEntry2 entry = new ExportEntry2();
            entry.SetName(ExportItem.GetColumnName(column));
            // Each column becomes an entry named by its index through ExportItem.GetColumnName,
            // holding a BoolSetting built from the column's name.
            entry.SetValue(new BoolSetting(package.GetHeader().GetProperties().GetColumns().GetList()[column].GetName()));
            _body.GetEntries().Add(entry);
        }
    }

    public NameValuePair2[] GetSheets()
    {
        return new NameValuePair2[0];
    }

    public ChildNode2[] GetRules()
    {
        List<ChildNode2> rules = new List<ChildNode2>();
        // _header stays null here unless SetHeader was called first.
        rules.Add(new ChildNode2(StringTable5.Lookup(-844718074), _header));
        rules.Add(new ChildNode2(StringTable5.Lookup(-844718043), _body));
        foreach (ExportItem item in _items)
        {
            rules.Add(new ChildNode2(StringTable5.Lookup(-844747323), item));
        }

        return rules.ToArray();
    }
}
