/*
 * Handles each element by the action bzbu picks for it. Extract writes the element to a file whose
 * path is built from the request, Inline passes it to fnyc, and any other action throws an error
 * naming the element.
 */
using System;
using System.IO;

[global::System.Runtime.InteropServices.ComVisible(true)]
internal sealed partial class SourceProcessor : VisitorBase
{
    public SourceProcessor(FilePath a)
    {
        Source = a;
    }

    internal FilePath Source
    {
        get;
        private set;
    }

    public override void Process(ElementData a, Request b)
    {
        Action2 c = bzbu(a, b.hgra);

        if (c == Action2.Extract)
        {
            ExtractToFile(a, b);
        }
        else if (c == Action2.Inline)
        {
            ProcessInPlace(a, b);
        }
        else
        {
            throw new InvalidOperationException(String.Format("Invalid source {0} in resolver.", a.fnxu()));
        }
    }

    private void ProcessInPlace(ElementData a, Request b)
    {
        ElementData c = a;
        ElementData d = c.fnyc(b);
    }

    private void ExtractToFile(ElementData a, Request b)
    {
        FilePath c = b.hgrb.ekvk(a.fnxu(), a.fnxq());
        string d = b.hgrb.ekvc().__n2481fa287debd287fe936b74(PathUtil.fyol(c));

        // Paths longer than 250 characters are cut to their first 230 characters.
        if (d.Length > 250)
        {
            d = d.Substring(0, 230);
        }
        string e = Path.GetDirectoryName(d);
        if (!Directory.Exists(e))
        {
            Directory.CreateDirectory(e);
        }

        // File.Create overwrites an existing file, and the stream closes once fnyb has written the
        // element that fnyd returned for path d.
        using (FileStream f = global::System.IO.File.Create(d))
        {
            FilePath g = new FilePath(d);
            ElementData h = a.fnyd(g);
            h.fnyb(f, b);
        }
    }
}
