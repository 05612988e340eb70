internal sealed class FieldCommandHandler : ParserBase2 {
    private Color2 savedForeColor;
    private int groupIndex;
    /// <summary>
    /// Matches on the prefix only, so any text that starts with the key is claimed.
    /// </summary>
    public override bool CanParse(string text) {
        return text.StartsWith(StringTable5.Lookup(-843777967));
    }
    public override CommandResult ParseCore(string text) {
        // The foreground colour is saved here, set to the default while arguments are processed,
        // and restored at the end.
        savedForeColor = Resolver.ForeColor;
        PageView view = Resolver.GetPageView();
        groupIndex = view.OpenGroup(true);
        System.Collections.Generic.List<string> arguments;
        CommandResult content = view.GetGroupContent(groupIndex);
        System.Collections.Generic.List<CommandResult> children = TextUtils.GetChildList(content);
        Resolver.CommitItems(children);
        // When the group already holds children, its content is wrapped and returned early.
        // Argument parsing and the colour reset are skipped.
        if (children.Count > 0) {
            return ElementFactory7.WrapInContainer(content);
        }
        Resolver.ForeColor = Color2.Default;
        // A fixed nine characters are dropped. Text shorter than nine throws
        // ArgumentOutOfRangeException.
        string rest = text.Substring(9);
        arguments = Source.SplitArguments(ref rest, TextUtils.BracketPair.Braces);
        // A default argument guarantees that arguments[0] exists for the trim below.
        if (arguments.Count == 0) {
            arguments.Add(StringTable5.Lookup(-844756260));
        }
        // An empty char array makes TrimStart remove leading whitespace.
        arguments[0] = arguments[0].TrimStart(new char[0]);
        view.Advance();
        Resolver.ResetSelection();
        // The increment is paired with the decrement after argument processing, so both must stay
        // on the same path.
        Resolver.BatchDepth++;
        view.Commit();
        view.Refresh();
        Resolver.SetAutoFit(true);
        AppendGroup(groupIndex, view.GetBuffer());
        Resolver.EndBatch();
        Source.ProcessArguments(arguments);
        Resolver.UpdateSelectionHighlight(true);
        Resolver.BatchDepth--;
        Resolver.ForeColor = savedForeColor;
        SetCurrentName(rest);
        return null;
    }
    private LayoutGroup AppendGroup(int index, ItemBuffer buffer) {
        // Only for an empty buffer: the group result moves left by its own width (width 12 shifts
        // X by -12) and becomes current. Otherwise null is returned.
        if (buffer.IsEmpty()) {
            CommandResult result = Resolver.GetPageView().GetGroupResult(index);
            float width = TextUtils.GetWidth(result);
            TextUtils.ShiftX(result, -width);
            buffer.AddItem(result);
            buffer.SetCurrent(result);
            LayoutGroup group = AppContext2.GetInstance().GetSettings().CreateGroup(new CommandResult[0]);
            group.AddResult(result);
            return group;
        }
        return null;
    }
    internal override void Load(System.Collections.Generic.Dictionary<string, ParserBase2> parsers) {
        parsers.Add(StringTable5.Lookup(-843777967), this);
    }
}
