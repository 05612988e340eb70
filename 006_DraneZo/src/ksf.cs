/*
 * Maps members of table rows, style sheets, links, form-owned elements, URLs and path elements
 * onto keyed script entries, and adds a name-based method dispatcher and a 16-bit colour lookup
 * builder. Each binding class overrides BindingName, some also BindingKey, and fills a
 * PropertyBuilder in RegisterBindings with getter and setter lambdas. Scalar values go out through
 * fazb. Node values go out as null or through hze.cill(value, bybm()).cilj(). Incoming values are
 * read with abdk() or abcg() and converted with Convert.ChangeType before they reach the element.
 */
using System;

internal sealed class RowBindings : BindingBase<TableRowElement>
{
    public override string BindingName()
    {
        return eg.xmn(-74613252);
    }

    public override string BindingKey()
    {
        return eg.xmn(-74625644);
    }

    /// <summary>
    /// Each fazh call pairs a key with a ValueKind, a getter and a setter; ReadOnly entries pass
    /// null as the setter, while fazg entries take the element and an argument array.
    /// </summary>
    protected override void RegisterBindings(BindingContext<TableRowElement>.PropertyBuilder a)
    {
        a.fazh(eg.xmn(-74613478), ValueKind.ReadOnly, k => fazb(k.RowIndex), 
            null);
        a.fazh(eg.xmn(-74613483), ValueKind.ReadOnly, k => fazb(k.SectionRowIndex), 
            null);
        // A null Cells collection returns null rather than a wrapped value, so the getter never
        // passes null into hze.cill.
        a.fazh(eg.xmn(-74613441), ValueKind.ReadOnly, k => k.Cells == null ? null : hze.cill(k.Cells, bybm()).cilj(), 
            null);
        // Convert.ChangeType returns null for a null value when the target is string, and it
        // throws InvalidCastException for a value that does not implement IConvertible. The setter
        // therefore fails rather than storing an unconvertible value.
        a.fazh(eg.xmn(-74625748), ValueKind.ReadWrite, k => fazb(k.Align), 
            (k, b) => k.Align = (string)System.Convert.ChangeType(b.abdk(), typeof(string)));
        a.fazh(eg.xmn(-74626027), ValueKind.ReadWrite, k => fazb(k.BgColor), 
            (k, b) => k.BgColor = (string)System.Convert.ChangeType(b.abdk(), typeof(string)));
        a.fazh(eg.xmn(-74926342), ValueKind.ReadWrite, k => fazb(k.Ch), 
            (k, b) => k.Ch = (string)System.Convert.ChangeType(b.abdk(), typeof(string)));
        a.fazh(eg.xmn(-74613889), ValueKind.ReadWrite, k => fazb(k.ChOff), 
            (k, b) => k.ChOff = (string)System.Convert.ChangeType(b.abdk(), typeof(string)));
        a.fazh(eg.xmn(-74897748), ValueKind.ReadWrite, k => fazb(k.VAlign), 
            (k, b) => k.VAlign = (string)System.Convert.ChangeType(b.abdk(), typeof(string)));
        a.fazg(eg.xmn(-74613461), (k, b) => {
                // Convert.ChangeType to int rounds fractional numbers to the nearest even integer,
                // so 2.5 gives 2 and 3.5 gives 4. A non-numeric string throws FormatException
                // before adjg is called.
                var a0 = (int) System.Convert.ChangeType(b[0].abcg(), typeof(int));
                var a1 = k.adjg(a0);
                // A null result from adjg is returned as null; any other result is wrapped in the
                // same way as the Cells getter.
                return a1 == null ? null : hze.cill(a1, bybm()).cilj();
        });
        a.fazg(eg.xmn(-74613416), (k, b) => {
            var a0 = (int) System.Convert.ChangeType(b[0].abcg(), typeof(int));
            // Nothing is returned, so this entry has no result for the script side.
            k.adjh(a0);
        });
    }
}

internal sealed class StyleSheetBindings2 : BindingBase<StyleSheetElement>
{
    public override string BindingName()
    {
        return eg.xmn(-74799168);
    }

    public override string BindingKey()
    {
        return eg.xmn(-74799231);
    }

    protected override void RegisterBindings(BindingContext<StyleSheetElement>.PropertyBuilder a)
    {
        // The `as DomNode2` cast also yields null when biki() returns some other type. Because
        // biki() is called twice, it must return the same object on both calls for the null check
        // to protect the wrap.
        a.fazh(eg.xmn(-74799193), ValueKind.ReadOnly, k => k.biki() as DomNode2 == null ? null : hze.cill(k.biki() as DomNode2, bybm()).cilj(), 
            null);
        a.fazh(eg.xmn(-74799113), ValueKind.ReadOnly, k => k.CSSRules as DomNode2 == null ? null : hze.cill(k.CSSRules as DomNode2, bybm()).cilj(), 
            null);
        a.fazg(eg.xmn(-74799130), (k, b) => {
                var a0 = (string) b[0].abcg();
                // The second argument is converted to long, so it takes the same rounding and
                // FormatException rules as the int conversions above.
                var a1 = (long) System.Convert.ChangeType(b[1].abcg(), typeof(long));
                var a2 = k.bbmk(a0, a1);
                return fazb(a2);
        });
        a.fazg(eg.xmn(-74799337), (k, b) => {
            var a0 = (long) System.Convert.ChangeType(b[0].abcg(), typeof(long));
            k.bbml(a0);
        });
    }
}

internal sealed class ScriptMethodInvoker : ObjectBase
{
    /// <summary>
    /// cytm is fixed once to typeof(rnq), and ScriptType reports it, so every instance reports rnq
    /// as its script type.
    /// </summary>
    static ScriptMethodInvoker() { cytm = typeof(rnq); }

    public override void RegisterMethods()
    {
        eyvt(eg.xmn(-74645189));
        eyvt(eg.xmn(-74973906));
        eyvt(eg.xmn(-74943739));
        eyvt(eg.xmn(-74625101));
        eyvt(eg.xmn(-74626840));
        eyvu(eg.xmn(-74904665), RegistrationKind.ReadOnly);
    }

    public override System.Type ScriptType()
    {
        return cytm;
    }

    /// <summary>
    /// The method name is matched against each key in turn and the first match wins. Calls with no
    /// useful result return bmmp(), and names with no match throw LookupException.
    /// </summary>
    protected override ScriptValue InvokeMethod(string name, ScriptValue instance, ScriptValue[] args)
    {
        // The cast throws InvalidCastException before any name is checked when the instance does
        // not hold an rnq.
        var o = (rnq)instance.abcg();

        if (name == eg.xmn(-74645189))
        {
            o.ekjb((ScriptItem) args[0].abdk());
            return bmmp();
        }

        if (name == eg.xmn(-74973906))
        {
            o.ekjc((ScriptItem) args[0].abdk(),
                (ScriptItem) args[1].abdk());
            return bmmp();
        }

        if (name == eg.xmn(-74943739))
        {
            var r = o.ekjd(args[0].asii());
            // A non-null result is wrapped with its runtime type rather than the declared return
            // type of ekjd, so a subclass keeps its own type. A null result maps to the same
            // bmmp() value that the void calls return.
            return r == null ? bmmp() : bmmt(r, r.GetType());
        }

        if (name == eg.xmn(-74625101))
        {
            // This branch passes the argument's ToString() text, whereas the other branches pass
            // its abdk() or asii() value.
            var r = o.ekje(args[0].ToString());
            return r == null ? bmmp() : bmmt(r, r.GetType());
        }

        if (name == eg.xmn(-74626840))
        {
            o.ekjg((ScriptItem) args[0].abdk());
            return bmmp();
        }

        if (name == eg.xmn(-74523478))
        {
            return bmmw(o.ekja());
        }

        throw new LookupException(eg.xmn(-74987967));
    }
}

internal sealed class ColorPaletteBuilder : ColorTableBase
{
    /// <summary>
    /// Builds 256 rows, one for each byte value. Each row holds ahfj two-byte colour codes taken
    /// from the colormap entries that the byte's bit fields select. Since every j writes two bytes
    /// into a row of ahfh*ahfj bytes, ahfh must be at least 2 or the writes overrun the row.
    /// </summary>
    protected override byte[][] BuildPalette(int[] colormap)
    {
        int i;
        var ret = new byte[256][];

        int nColorFactor = ahfh*ahfj;

        int index;
        for (i = 0; i < 256; i++)
        {
            ret[i] = new byte[nColorFactor];
            var nColorPos = 0;

            for (int j = 0; j < ahfj; j++)
            {
                // Subtraction binds tighter than the shift, so this is i >> (8 - (j+1)*cqqd). If
                // cqqd were 4 and ahfk 15, byte 0xA7 would select entry 10 for j=0 and entry 7 for
                // j=1.
                var colormapIndex = (i >> 8 - (j + 1)*cqqd) & ahfk;

                var r = (colormap[colormapIndex] >> 16) & 0xff;
                var g = (colormap[colormapIndex] >> 8) & 0xff;
                var b = (colormap[colormapIndex]) & 0xff;

                // Each 8-bit channel is scaled by 255/31 and rounded to 0..31, then packed as blue
                // in bits 0-4, green in bits 5-9 and red in bits 10-14. For r=255, g=128, b=0 this
                // gives 31, 16 and 0, so index = (31<<10)|(16<<5) = 0x7E00.
                index = ((int)(b/8.225806451612904 + 0.5) & 31) |
                        (((int)(g/8.225806451612904 + 0.5) & 31) << 5) |
                        (((int)(r/8.225806451612904 + 0.5) & 31) << 10);
                // The low byte is stored first, so a code of 0x7E00 is written as 0x00 then 0x7E.
                ret[i][nColorPos++] = (byte) (index & 0xFF);
                ret[i][nColorPos++] = (byte) ((index & 0xFF00) >> 8);
            }
        }

        return ret;
    }
}

internal sealed class LinkBindings : BindingBase<LinkElement>
{
    public override string BindingName()
    {
        return eg.xmn(-74642524);
    }

    public override string BindingKey()
    {
        return eg.xmn(-74615675);
    }

    protected override void RegisterBindings(BindingContext<LinkElement>.PropertyBuilder a)
    {
        a.fazh(eg.xmn(-74876735), ValueKind.ReadWrite, k => fazb(k.Type), 
            (k, b) => k.Type = (string)System.Convert.ChangeType(b.abdk(), typeof(string)));
        // Media uses the same key as the first StyleSheetBindings2 entry, so the key text alone
        // does not identify the element type.
        a.fazh(eg.xmn(-74799193), ValueKind.ReadWrite, k => fazb(k.Media), 
            (k, b) => k.Media = (string)System.Convert.ChangeType(b.abdk(), typeof(string)));
        a.fazh(eg.xmn(-74895048), ValueKind.ReadWrite, k => fazb(k.Title), 
            (k, b) => k.Title = (string)System.Convert.ChangeType(b.abdk(), typeof(string)));
    }
}

internal sealed class FormBindings : BindingBase<FormElement>
{
    public override string BindingName()
    {
        return eg.xmn(-74627946);
    }

    public override string BindingKey()
    {
        return eg.xmn(-74625644);
    }

    protected override void RegisterBindings(BindingContext<FormElement>.PropertyBuilder a)
    {
        // Null Form yields null; otherwise the owner is wrapped like the other node values.
        a.fazh(eg.xmn(-74625957), ValueKind.ReadOnly, k => k.Form == null ? null : hze.cill(k.Form, bybm()).cilj(), 
            null);
    }
}

internal sealed class UrlBindings : BindingBase<UrlElement>
{
    public override string BindingName()
    {
        return eg.xmn(-74613568);
    }

    protected override void RegisterBindings(BindingContext<UrlElement>.PropertyBuilder a)
    {
        // Origin is read-only, while the URL parts that follow accept string assignment through
        // the same ChangeType conversion as the other setters.
        a.fazh(eg.xmn(-74624412), ValueKind.ReadOnly, k => fazb(k.Origin), 
            null);
        a.fazh(eg.xmn(-74645123), ValueKind.ReadWrite, k => fazb(k.Username), 
            (k, b) => k.Username = (string)System.Convert.ChangeType(b.abdk(), typeof(string)));
        a.fazh(eg.xmn(-74807189), ValueKind.ReadWrite, k => fazb(k.Password), 
            (k, b) => k.Password = (string)System.Convert.ChangeType(b.abdk(), typeof(string)));
        a.fazh(eg.xmn(-74645140), ValueKind.ReadWrite, k => fazb(k.Protocol), 
            (k, b) => k.Protocol = (string)System.Convert.ChangeType(b.abdk(), typeof(string)));
        a.fazh(eg.xmn(-74641742), ValueKind.ReadWrite, k => fazb(k.Host), 
            (k, b) => k.Host = (string)System.Convert.ChangeType(b.abdk(), typeof(string)));
        a.fazh(eg.xmn(-74645345), ValueKind.ReadWrite, k => fazb(k.Hostname), 
            (k, b) => k.Hostname = (string)System.Convert.ChangeType(b.abdk(), typeof(string)));
        a.fazh(eg.xmn(-74645362), ValueKind.ReadWrite, k => fazb(k.Port), 
            (k, b) => k.Port = (string)System.Convert.ChangeType(b.abdk(), typeof(string)));
        a.fazh(eg.xmn(-74645371), ValueKind.ReadWrite, k => fazb(k.Pathname), 
            (k, b) => k.Pathname = (string)System.Convert.ChangeType(b.abdk(), typeof(string)));
        a.fazh(eg.xmn(-74956517), ValueKind.ReadWrite, k => fazb(k.Search), 
            (k, b) => k.Search = (string)System.Convert.ChangeType(b.abdk(), typeof(string)));
        a.fazh(eg.xmn(-74645324), ValueKind.ReadWrite, k => fazb(k.Hash), 
            (k, b) => k.Hash = (string)System.Convert.ChangeType(b.abdk(), typeof(string)));
        // SearchParams is exposed only when it is a DomNode2; any other object, or null, is
        // returned as null.
        a.fazh(eg.xmn(-74645341), ValueKind.ReadOnly, k => k.SearchParams as DomNode2 == null ? null : hze.cill(k.SearchParams as DomNode2, bybm()).cilj(), 
            null);
        a.fazh(eg.xmn(-74943696), ValueKind.ReadWrite, k => fazb(k.Href), 
            (k, b) => k.Href = (string)System.Convert.ChangeType(b.abdk(), typeof(string)));
        // The argument array is ignored, so any number of arguments produces the same ayct()
        // result.
        a.fazg(eg.xmn(-74645290), (k, _) => {
            return fazb(k.ayct());
        });
    }
}

internal sealed class PathSegListBindings : BindingBase<PathElement2>
{
    public override string BindingName()
    {
        return eg.xmn(-74615299);
    }

    protected override void RegisterBindings(BindingContext<PathElement2>.PropertyBuilder a)
    {
        // Both path segment lists are read-only and wrapped only when non-null, so scripts can
        // read them but never replace them through these entries.
        a.fazh(eg.xmn(-74615525), ValueKind.ReadOnly, k => k.PathSegList == null ? null : hze.cill(k.PathSegList, bybm()).cilj(), 
            null);
        a.fazh(eg.xmn(-74615543), ValueKind.ReadOnly, k => k.AnimatedPathSegList == null ? null : hze.cill(k.AnimatedPathSegList, bybm()).cilj(), 
            null);
    }
}
