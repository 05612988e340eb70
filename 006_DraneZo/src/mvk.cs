/// <summary>
/// Holds two unrelated types. ScriptHost2 does no work of its own: its constructor, Notify and
/// NotifyStream each pack this instance and any argument into an object array. They hand that
/// array, with a resource stream and a fixed key, to the engine from ScriptHost3. ScrollCommand is
/// a parser that registers itself under two looked-up prefixes. It adjusts the document view one of
/// two ways depending on the matching prefix, then records the text after the prefix as the current
/// name.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[Priority(PriorityLevel.High)]
internal sealed class ScriptHost2 {
    public ScriptHost2() {
        Initialize();
    }
    public void Notify(string message) {
        object[] args = new object[2];
        args[0] = this;
        args[1] = message;
        object[] callers = new object[1];
        // Only Notify also passes the calling assembly, meaning the assembly whose code invoked
        // Notify.
        callers[0] = System.Reflection.Assembly.GetCallingAssembly();
        ScriptHost3.GetEngine().achr(ScriptHost3.GetResourceStream(), "\\&6,#`Pfg`", args, null, null, callers);
    }
    public void NotifyStream(System.IO.Stream stream) {
        object[] args = new object[2];
        args[0] = this;
        args[1] = stream;
        ScriptEngine engine = ScriptHost3.GetEngine();
        System.IO.Stream resource = ScriptHost3.GetResourceStream();
        string key = "-H!a<`Pfg`";
        engine.acfq(resource, key, args);
    }
    /// <summary>
    /// Called from the constructor, so the engine receives each instance before any Notify call can
    /// be made.
    /// </summary>
    private void Initialize() {
        object[] args = new object[1];
        args[0] = this;
        ScriptHost3.GetEngine().acfq(ScriptHost3.GetResourceStream(), ">f4Ir`Pfgc", args);
    }
}
internal sealed class ScrollCommand : ParserBase2 {
    private static readonly string[] prefixes;
    static ScrollCommand() {
        string[] names = new string[2];
        names[0] = StringTable5.Lookup(-843776314);
        names[1] = StringTable5.Lookup(-843776289);
        prefixes = names;
    }
    /// <summary>
    /// Prefixes are tried in array order and the first match wins, so a longer prefix must come
    /// before any shorter one it starts with.
    /// </summary>
    public static string FindPrefix(string text) {
        foreach (string prefix in prefixes) {
            if (text.StartsWith(prefix)) {
                return prefix;
            }
        }
        return null;
    }
    public override bool CanParse(string text) {
        return FindPrefix(text) != null;
    }
    /// <summary>
    /// Call this only after CanParse has accepted the text. Otherwise prefix is null and reading
    /// its Length throws.
    /// </summary>
    public override CommandResult ParseCore(string text) {
        string prefix = FindPrefix(text);
        string rest = text.Substring(prefix.Length);
        // The first branch raises the counter by one, scrolls to the top and ends with a negative
        // scale. The second lowers the counter, scrolls to the bottom and sets a positive scale.
        if (prefix.StartsWith(StringTable5.Lookup(-843789316))) {
            IDocumentView view = Resolver;
            view.__n3eecd9bb2197f7b74a6cffbf(view.__nf1998012056cbab2a0d9be45() + 1);
            Resolver.ScrollToTop();
            IDocumentView cursorView = Resolver;
            cursorView.CursorX(cursorView.CursorX() + LayoutEngine4.gpib[1] * Resolver.CurrentFont().fjwz());
            IDocumentView paddingView = Resolver;
            // The padding is reduced by twice the cursor X as already moved above, so these two
            // steps must stay in this order.
            paddingView.PaddingRight(paddingView.PaddingRight() - 2f * Resolver.CursorX());
            Resolver.RefreshView();
            Source.ShowMessage(StringTable5.Lookup(-843779838), string.Empty);
            Source.ShowMessage(StringTable5.Lookup(-843776278), string.Empty);
            Source.ShowMessage(StringTable5.Lookup(-843776379), string.Empty);
            Source.ShowMessage(StringTable5.Lookup(-844455931), string.Empty);
            Source.ShowMessage(StringTable5.Lookup(-843776363), string.Empty);
            Resolver.RefreshView();
            Resolver.Ruler().bims(false);
            // The scale is -0.6 of the line height here and +0.6 in the other branch, so a 20-unit
            // line gives -12 or 12.
            Resolver.SetScale(-0.6f * Resolver.LineHeight());
        } else {
            Resolver.ScrollToBottom();
            IDocumentView view = Resolver;
            view.__n3eecd9bb2197f7b74a6cffbf(view.__nf1998012056cbab2a0d9be45() - 1);
            Resolver.UpdateSelectionHighlight(true);
            Resolver.RefreshView();
            Resolver.SetScale(0.6f * Resolver.LineHeight());
        }
        // An empty char array makes TrimStart remove leading white space.
        SetCurrentName(rest.TrimStart(new char[0]));
        return null;
    }
    /// <summary>
    /// Dictionary.Add throws if either prefix is already a key in the map.
    /// </summary>
    internal override void Load(System.Collections.Generic.Dictionary<string, ParserBase2> parsers) {
        foreach (string prefix in prefixes) {
            parsers.Add(prefix, this);
        }
    }
}
