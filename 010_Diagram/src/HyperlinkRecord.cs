/// <summary>
/// Fills a HyperlinkCollection when its element ends. OnEnd walks the child tokens and sends each
/// to a handler by name, using a name-to-index table that is built on first use. The first kind of
/// child creates a new Hyperlink, reads two attributes into it and appends it to the collection.
/// The other kinds pass one property of that most recent hyperlink to ApplyValue, so a creating
/// child must come before them. RegisterFields registers the same ten names with the options
/// object, each paired with a MethodInvoker built from this instance and a string-table name.
/// </summary>
internal sealed class HyperlinkRecord : TextSheetWriter {
    /// <summary>
    /// Destination collection from the constructor; every hyperlink created by AddHyperlink is
    /// appended here.
    /// </summary>
    private Aspose.Diagram.HyperlinkCollection hyperlinks;
    /// <summary>
    /// Hyperlink being filled: null until the first creating child, then replaced by each later
    /// one.
    /// </summary>
    private Aspose.Diagram.Hyperlink hyperlink;
    public HyperlinkRecord(ParentContext parent, Aspose.Diagram.HyperlinkCollection collection, DisposableBase owner)
        : base(parent, owner) {
        hyperlinks = collection;
    }
    protected override void OnEnd() {
        TokenReader reader = new TokenReader();
        reader.SetName(string.Empty);
        // Loops while another child matching the string-table filter is found; a child whose name
        // is null is skipped.
        while (ReaderHelper.MoveToNextChild(reader, StringTable.GetString2(-231419257))) {
            string name;
            if ((name = reader.GetName()) != null) {
                // The table is stored in a shared static, so it is built once and reused by later
                // calls and by other instances.
                if (LookupTables.HyperlinkFields == null) {
                    System.Collections.Generic.Dictionary<string, int> dictionary = new System.Collections.Generic.Dictionary<string, int>(10);
                    dictionary.Add(StringTable.GetString2(-231419251), 0);
                    dictionary.Add(StringTable.GetString2(-231412947), 1);
                    dictionary.Add(StringTable.GetString2(-231417286), 2);
                    dictionary.Add(StringTable.GetString2(-231412929), 3);
                    dictionary.Add(StringTable.GetString2(-231412984), 4);
                    dictionary.Add(StringTable.GetString2(-231412968), 5);
                    dictionary.Add(StringTable.GetString2(-231412756), 6);
                    dictionary.Add(StringTable.GetString2(-231412740), 7);
                    dictionary.Add(StringTable.GetString2(-231418906), 8);
                    dictionary.Add(StringTable.GetString2(-231419386), 9);
                    LookupTables.HyperlinkFields = dictionary;
                }
                int index;
                // Names missing from the table are ignored and the loop moves to the next child.
                if (LookupTables.HyperlinkFields.TryGetValue(name, out index)) {
                    // Indices 0 to 8 call their handler and continue the loop. Index 9 breaks out
                    // of the switch to reach WriteSortKey below, and the loop then goes on to the
                    // next child.
                    switch (index) {
                    case 0:
                        AddHyperlink();
                        continue;
                    case 1:
                        WriteDescription();
                        continue;
                    case 2:
                        WriteAddress();
                        continue;
                    case 3:
                        WriteSubAddress();
                        continue;
                    case 4:
                        WriteExtraInfo();
                        continue;
                    case 5:
                        WriteFrame();
                        continue;
                    case 6:
                        WriteNewWindow();
                        continue;
                    case 7:
                        WriteDefault();
                        continue;
                    case 8:
                        WriteInvisible();
                        continue;
                    case 9:
                        break;
                    default:
                        continue;
                    }
                    WriteSortKey();
                }
            }
        }
    }
    protected void RegisterFields() {
        GetOptions().Register(StringTable.GetString2(-231419251), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231457432)) });
        GetOptions().Register(StringTable.GetString2(-231412947), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231457413)) });
        GetOptions().Register(StringTable.GetString2(-231417286), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231457471)) });
        GetOptions().Register(StringTable.GetString2(-231412929), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231457453)) });
        GetOptions().Register(StringTable.GetString2(-231412984), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231457480)) });
        GetOptions().Register(StringTable.GetString2(-231412968), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231457532)) });
        GetOptions().Register(StringTable.GetString2(-231412756), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231457516)) });
        GetOptions().Register(StringTable.GetString2(-231412740), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231457312)) });
        GetOptions().Register(StringTable.GetString2(-231418906), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231418890)) });
        GetOptions().Register(StringTable.GetString2(-231419386), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231419372)) });
    }
    /// <summary>
    /// Reads Name and Del with the new hyperlink's current values as defaults. It adds the
    /// hyperlink to the collection before its other properties are filled, so later Write calls
    /// change an object already in the collection.
    /// </summary>
    public void AddHyperlink() {
        hyperlink = new Aspose.Diagram.Hyperlink(GetOwner());
        hyperlink.Name = GetSource().ReadAttribute(StringTable.GetString2(-231419542), hyperlink.Name);
        hyperlink.Del = GetSource().ReadAttribute(StringTable.GetString2(-231419205), hyperlink.Del);
        hyperlinks.Add(hyperlink);
    }
    /// <summary>
    /// Each Write method passes one property of the current hyperlink to ApplyValue; before any
    /// AddHyperlink call, hyperlink is null and these throw a NullReferenceException.
    /// </summary>
    public void WriteDescription() {
        ApplyValue(hyperlink.Description);
    }
    public void WriteAddress() {
        ApplyValue(hyperlink.Address);
    }
    public void WriteSubAddress() {
        ApplyValue(hyperlink.SubAddress);
    }
    public void WriteExtraInfo() {
        ApplyValue(hyperlink.ExtraInfo);
    }
    public void WriteFrame() {
        ApplyValue(hyperlink.Frame);
    }
    public void WriteNewWindow() {
        ApplyValue(hyperlink.NewWindow);
    }
    public void WriteDefault() {
        ApplyValue(hyperlink.Default);
    }
    public void WriteInvisible() {
        ApplyValue(hyperlink.Invisible);
    }
    public void WriteSortKey() {
        ApplyValue(hyperlink.SortKey);
    }
}
