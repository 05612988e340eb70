internal sealed partial class MarkupDocument : ComponentBase2
{
    internal NodeList Nodes;
    internal ElementSet Elements;
    public ComponentProxy Attributes;

    public MarkupDocument(string a, ParsedValue b, LoadOptions4 c) : base(ConstructionMode.Default)
    {
        // All setup goes through the static InitializeCollections, which receives this instance as
        // its first argument.
        InitializeCollections(this, a, b, c);
    }

    protected static void InitializeCollections(MarkupDocument a, string b, ParsedValue c, LoadOptions4 d)
    {
        frgw(a);
        a.Elements = new ElementSet();
        // The index is built over Elements, so Elements has to exist first.
        a.cyao = new ElementIndex(a.Elements);
        a.Nodes = new NodeList();
        a.Attributes = new ComponentProxy();
        // Loading runs only when at least one of the three inputs is given; otherwise the
        // collections stay empty.
        if (b != null || c != null || d != null)
        {
            a.LoadSource(b, c, d);
        }
    }

    public string GetElementsName() { return Elements.__nb45dd2176f24ba2194fb5f10(); }
    public string GetBodyName() { return Elements.bhjt.__nb45dd2176f24ba2194fb5f10(); }
    public ComponentProxy GetAttributeList() { return Attributes; }

    public void LoadSource(string a, ParsedValue b, LoadOptions4 c)
    {
        // Sources are tried in order: the string through a TextReader2, then the ParsedValue as a
        // Sequence, and the options object only when both are null.
        ResultSource<object> d = null;
        if (a != null)
        {
            TextReader2 e = ReaderFactory.dzmd(a, default(Maybe<bool>));
            d = Enumerator2.bsxr(e);
            e.__n93a93272ed4203dda0cf45e2();
        }
        else if (b != null)
        {
            Sequence f = new Sequence(b, default(Maybe<int>), default(Maybe<int>));
            d = Enumerator2.bsxr(f);
        }
        else
        {
            d = c.__n824ad85abb013e9c73813f0d(false);
        }

        // Walks a linked chain of cursors, taking each item from cgys and moving to cgyt before
        // the item is handled.
        Cursor<object> g = d.gpvt;
        while (g != null)
        {
            object h = g.cgys;
            g = g.cgyt;
            string k = Converter3.gmkr(Converter3.gmjw(h, "Type", 1648581351, true));
            ParsedValue j = Enumerator2.bsxs(h);
            if (k != null)
            {
                // Only Title, Author and Keywords are stored, into Elements, Elements.bhjt and
                // Attributes in turn; the other listed types and any unlisted type are skipped.
                switch (k)
                {
                    case "UserProperties": break;
                    case "UP": break;
                    case "Info": break;
                    case "BBox": break;
                    case "FRM": break;
                    case "Subject": break;
                    case "Title": Elements.__nef10d722a32648aa1b538c5c(j); break;
                    case "Author": Elements.bhjt.__nef10d722a32648aa1b538c5c(j); break;
                    case "Keywords": Attributes.__nef10d722a32648aa1b538c5c(j); break;
                }
            }
        }
    }

    public ParsedValue SerializeToText(Parameter a)
    {
        OutputBuffer b = new OutputBuffer();
        Writer c = new Writer(b);
        // The text is written before OnLoaded runs, and the buffer's content is returned
        // afterwards.
        c.__n2564ac10f9dd2f013cca3c33(__n3c95889bdd49cc4375fb958f(a).__n824ad85abb013e9c73813f0d(frgv));
        OnLoaded();
        return b.__n54f7508fc6a621dc57c31f86();
    }

    public void OnLoaded()
    {
    }

    public override object SetChildProperty(string a, int b, object c, bool d)
    {
        // These ids match the ones GetChildProperty uses for the same fields. A value of the wrong
        // type throws InvalidCastException, and any other id goes to the base class.
        switch (b)
        {
            case 366143010: return this.Attributes = (ComponentProxy)c;
            case 454225691: return this.Elements = (ElementSet)c;
            case 918510527: return this.Nodes = (NodeList)c;
        }
        return base.SetChildProperty(a, b, c, d);
    }

    public override object GetChildProperty(string a, int b, bool c, bool d, bool e)
    {
        switch (b)
        {
            // These ids yield MemberInfo2 descriptors whose names differ from the C# members;
            // InvokeMember maps the same ids to the methods, so for example 340545364 runs
            // GetBodyName.
            case 1214453688: return new MemberInfo2(this, "__asgn", 1214453688);
            case 1238895540: return new MemberInfo2(this, "GetBinaryRepresentation", 1238895540);
            case 1842537900: return new MemberInfo2(this, "__tw", 1842537900);
            case 340545364: return new MemberInfo2(this, "__watn", 340545364);
            case 803639430: return new MemberInfo2(this, "__waitn", 803639430);
            case 1236534218: return new MemberInfo2(this, "__wrn", 1236534218);
            case 988727819: return new MemberInfo2(this, "__wvn", 988727819);
            case 454225691: return this.Elements;
            case 918510527: return this.Nodes;
            case 1248287298: return this.GetAttributeList();
            case 366143010: return this.Attributes;
        }
        return base.GetChildProperty(a, b, c, d, e);
    }

    public override object InvokeMember(string a, int b, object[] c)
    {
        switch (b)
        {
            case 803639430: return this.GetElementsName();
            case 340545364: return this.GetBodyName();
            case 988727819: return this.GetAttributeList();
            case 1214453688: this.OnLoaded(); return null;
            case 1842537900: return this.__n3c95889bdd49cc4375fb958f((Parameter)c[0]);
            case 1238895540: return this.SerializeToText((Parameter)c[0]);
            // Missing trailing arguments are passed as null, so a call with one argument supplies
            // only the string input.
            case 1236534218: this.LoadSource(Converter3.gmkr(c.Length > 0 ? c[0] : null), (ParsedValue)(c.Length > 1 ? c[1] : null), (LoadOptions4)(c.Length > 2 ? c[2] : null)); return null;
        }
        return base.InvokeMember(a, b, c);
    }

    public override void __nc14d0ffebd5fdb4197d5ed61(ArgumentList<string> a)
    {
        // The four names are added before the base class adds its own.
        a.bzfk("Title");
        a.bzfk("Author");
        a.bzfk("Keywords");
        a.bzfk("GTS_PDFXVersion");
        base.__nc14d0ffebd5fdb4197d5ed61(a);
    }
}
