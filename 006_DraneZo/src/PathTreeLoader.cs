/*
 * Turns a path string into document resources. It splits UriPath on spaces and slashes and handles
 * the parts from last to first. Numeric parts and parts accepted by a FactoryProduct type's
 * CanHandle become resource objects. These are stored in OwnerDocument.Resources under one fixed
 * key per kind, and only if that key is not already present. The constructor marks the loader as
 * already loaded, and OnAttached does nothing.
 */
using System;
using System.Collections;

internal sealed class PathTreeLoader : ResourceBase
{
    #region Constructors
    public PathTreeLoader(string uriPath, ActionBase3 pdfDoc)
    {
        this.UriPath = uriPath;
        this.OwnerDocument = pdfDoc;
        this.IsLoaded = true;
    }
    #endregion Constructors

    #region Methods
    public override void OnAttached(ActionBase3 pdfDoc)
    {
    }

    public override void BuildChildren()
    {
        FactoryProduct110 bl;
        FactoryProduct107 im;
        FactoryProduct105 lf;
        FactoryProduct112 pa;
        string m;

        // A stack reverses the part order: for "a/12/b" the parts are handled as b, 12, a.
        Stack pathStack = new Stack();
        string[] pathParts = StreamCopier.SplitText(UriPath, new char[] { ' ', '/' });
        foreach (string item in pathParts)
        {
            // Blank parts are skipped, but kept parts are pushed as split, without trimming.
            if (item.Trim().Length > 0)
                pathStack.Push(item);
        }
        while (pathStack.Count > 0)
        {
            m = pathStack.Pop() as string;

            // Numeric parts get a resource key formatted from the part, but no BuildChildren call,
            // unlike the other kinds.
            if (DocumentLoader2.IsNumericValue(m))
            {
                im = new FactoryProduct107(m, OwnerDocument);
                im.ResourceKey = Formatter.Format(StringTable5.Lookup(-844736787), m).ToString();
                // Because an existing key is never replaced, the first part handled of each kind
                // wins. That is the last such part in the path.
                if (!OwnerDocument.Resources.Contains(StringTable5.Lookup(-844736787)))
                    OwnerDocument.Resources.Add(StringTable5.Lookup(-844736787), im);
            }
            else if (FactoryProduct110.CanHandle(m))
            {
                bl = new FactoryProduct110(m, OwnerDocument);
                bl.BuildChildren();
                if (!OwnerDocument.Resources.Contains(StringTable5.Lookup(-844736771)))
                    OwnerDocument.Resources.Add(StringTable5.Lookup(-844736771), bl);
            }
            else if (FactoryProduct105.CanHandle(m))
            {
                lf = new FactoryProduct105(m, OwnerDocument);
                lf.BuildChildren();
                if (!OwnerDocument.Resources.Contains(StringTable5.Lookup(-844736801)))
                    OwnerDocument.Resources.Add(StringTable5.Lookup(-844736801), lf);
            }
            else if (FactoryProduct112.CanHandle(m))
            {
                pa = new FactoryProduct112(m, OwnerDocument);
                pa.BuildChildren();
                if (!OwnerDocument.Resources.Contains(StringTable5.Lookup(-844736871)))
                    OwnerDocument.Resources.Add(StringTable5.Lookup(-844736871), pa);
            }
        }
    }
    #endregion Methods
}
