/*
 * A PDF dictionary that exposes entries stored under fixed keys as typed wrappers. Each wrapper is
 * built from the dictionary entry on the first request and cached in a field for later calls. The
 * root accessor is the exception: it is re-read on every call and returns null when its key is
 * absent.
 */
using System.Collections;
using System.Collections.Generic;

internal sealed class ResourceAccessor2 : PdfDictionary, INodeTree, INamedNodeCollection, PdfObject, INodeContainer, IEnumerable<KeyValuePair<string, PdfObject>>, IEnumerable
{
    private IColorSource colorSource;
    private INodeTree parent;
    private INodeTree child;
    private AnnotatedPage page;
    private IRectangleNode attributes;

    /// <inheritdoc/>
    public INamedValue GetRoot()
    {
        if (Contains(StringTable5.Lookup(-844737472)))
        {
            return Get(StringTable5.Lookup(-844737472)).AsNamedValue();
        }

        return null;
    }

    /// <inheritdoc/>
    public IColorSource GetNodeCollection()
    {
        // The color source stays null when its key is missing, and once built it is not rebuilt
        // even if the dictionary changes later.
        if (Contains(StringTable5.Lookup(-844883867)) && colorSource == null)
        {
            colorSource = PdfObjectFactory.CreateColorSource(Get(StringTable5.Lookup(-844883867)).AsArray());
        }

        return colorSource;
    }

    /// <inheritdoc/>
    public INodeTree GetParent()
    {
        // The lookup repeats only while the cached field is null, so a factory that returns null
        // causes the entry to be read again on the next call.
        if (parent == null)
        {
            parent = PdfObjectFactory.CreateNodeTree(Get(StringTable5.Lookup(-844883899)).AsArray());
        }

        return parent;
    }

    /// <inheritdoc/>
    public INodeTree GetChild()
    {
        if (child == null)
        {
            child = PdfObjectFactory.CreateNodeTree(Get(StringTable5.Lookup(-844883899)).AsArray());
        }
        return child;
    }

    /// <inheritdoc/>
    public AnnotatedPage GetPage()
    {
        if (page == null)
        {
            page = PdfObjectFactory.CreatePage(Get(StringTable5.Lookup(-844735391)).ToObject());
        }

        return page;
    }

    /// <inheritdoc/>
    public IRectangleNode GetAttributes()
    {
        if (attributes == null)
        {
            attributes = PdfObjectFactory.CreateRectangle(Get(StringTable5.Lookup(-844714477)).AsRectangle());
        }

        return attributes;
    }
}
