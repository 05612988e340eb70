/*
 * Builds a page dictionary with default entries and wraps it, as a Flate-filtered stream with an
 * empty body, in an Appearance set as this object's next node. Accessors read entries back by the
 * same key names through GetStore. The rectangle, font set, content stream, operator collection
 * and resources are each created on first request and cached afterwards. Dispose releases only the
 * operator collection, and only if it was created.
 */
using System;

internal sealed class PageContents : SegmentedPath, ContentContext2, IDisposable
{
    private IRectangleNode rectangle;
    private ContentStream2 stream;
    private IDictionaryMap fontSet;
    private DraneZo.OperatorCollection contents;
    private DraneZo.Resources resources;
    private bool disposed;

    public PageContents(INodeContainer kelParent)
        : base(kelParent)
    {
        INamedNodeCollection dictVal = PdfObjectFactory.CreateDictionary(kelParent, null);
        // Each key set here is one an accessor below reads by the same name; every entry except
        // MediaBox defaults to the integer 1.
        dictVal.Add("MediaBox", PdfObjectFactory.ParseObject("[0 0 612 792]"));
        dictVal.Add("Parent", PdfObjectFactory.CreateInteger(1));
        dictVal.Add("Rotate", PdfObjectFactory.CreateInteger(1));
        dictVal.Add("UserUnit", PdfObjectFactory.CreateInteger(1));
        dictVal.Add("CropBox", PdfObjectFactory.CreateInteger(1));
        dictVal.Add("BleedBox", PdfObjectFactory.CreateInteger(1));
        IPackageWriter val = PdfObjectFactory.CreateStream(ArrayFactory.Create(FilterKind.FlateDecode), dictVal, new Byte[0]);
        Appearance array = PdfObjectFactory.CreateAppearance(kelParent, val);
        this.SetNext(array);
    }

    public ColorKind GetKind()
    {
        // GetStream compares this cast Rotate value with ColorKind.Cmyk to choose how the content
        // stream is built.
        return (ColorKind) this.GetStore().Get("Rotate")
            .AsNumber()
            .GetInt();
    }

    public ModeKind GetMode()
    {
        return (ModeKind) this.GetStore().Get("UserUnit")
            .AsNumber()
            .GetInt();
    }

    public IRectangleNode FontMetrics()
    {
        // Built once from MediaBox, so later edits to that entry are not reflected in the cached
        // rectangle.
        if (this.rectangle == null)
        {
            IItemList3 dict = this.GetStore().Get("MediaBox").AsArray();
            this.rectangle = PdfObjectFactory.CreateRectangle(dict);
        }
        return this.rectangle;
    }

    public Double GetLineSpacing()
    {
        // Difference of two coordinates of the cached rectangle; GetBaselineOffset does the same
        // with the other pair.
        return this.FontMetrics().Yellow() - this.FontMetrics().Cyan();
    }

    public Double GetBaselineOffset()
    {
        return this.FontMetrics().Black() - this.FontMetrics().Magenta();
    }

    public Boolean HasThickStroke()
    {
        // True only when both stroke values exceed three times their paired span, e.g. spacing 10
        // and offset 20 need CropBox above 30 and BleedBox above 60. The second value is not read
        // if the first test fails.
        if (this.GetPrimaryStroke().GetDouble() > this.GetLineSpacing() * 3.0)
            return this.GetSecondaryStroke().GetDouble() > this.GetBaselineOffset() * 3.0;
        return false;
    }

    public INumericValue GetPrimaryStroke()
    {
        return this.GetStore().Get("CropBox").AsNumber();
    }

    public INumericValue GetSecondaryStroke()
    {
        return this.GetStore().Get("BleedBox").AsNumber();
    }

    public IDictionaryMap GetFontSet()
    {
        if (this.fontSet != null)
            return this.fontSet;

        INamedNodeCollection dictValue = this.GetStore().Get("Resources").AsDictionary();
        // Without a Resources dictionary, a fresh dictionary parented to this object is wrapped
        // instead; this code does not add it to the page under "Resources".
        if (dictValue != null)
        {
            this.fontSet = PdfObjectFactory.CreateResourceMap(dictValue);
        }
        else
        {
            INamedNodeCollection parentDict = PdfObjectFactory.CreateDictionary((INodeContainer) this, null);
            this.fontSet = PdfObjectFactory.CreateResourceMap(parentDict);
        }
        return this.fontSet;
    }

    public Appearance GetPage()
    {
        return (Appearance)this.GetNext();
    }

    public DraneZo.OperatorCollection Contents
    {
        get
        {
            if (this.contents == null)
            {
                // Created on first access and shared by later calls; Dispose relies on this field
                // to know whether one exists.
                this.contents = new DraneZo.OperatorCollection((PdfObject) this, (ContentContext2) this);
            }
            return this.contents;
        }
    }

    public ContentStream2 GetStream()
    {
        if (this.stream == null)
        {
            // Built once from the page, the font set and the Rotate-as-Cmyk test, so later changes
            // to any of these do not rebuild it.
            this.stream = PdfObjectFactory.CreateContentStream(this.GetPage(), this.GetFontSet(), this.GetKind() == ColorKind.Cmyk);
        }
        return this.stream;
    }

    public DraneZo.Resources Resources
    {
        get
        {
            // Unlike GetResources, the property returns null when the page has no "Resources"
            // entry rather than creating an object.
            if (this.resources == null && this.GetStore().Contains("Resources"))
            {
                this.GetResources();
            }
            return this.resources;
        }
    }

    public DraneZo.Resources GetResources()
    {
        if (this.resources == null)
        {
            this.resources = DraneZo.Resources.FromContentHolder(this);
        }
        return this.resources;
    }

    public void Dispose()
    {
        // Checking the field first avoids the Contents getter creating a collection only for it to
        // be disposed.
        if (this.contents != null)
        {
            this.Contents.Dispose();
        }
    }
}
