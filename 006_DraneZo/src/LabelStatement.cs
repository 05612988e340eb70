sealed partial class LabelStatement : TagRuleHolder
{
    /// <summary>
    /// Named, numbered label node that passes null as the base's first argument. Its getters return
    /// the stored name and id, Evaluate always throws NotSupportedException, and Visit does
    /// nothing.
    /// </summary>
    internal
    LabelStatement (string name, int id, ElementNode2 node) : base(null, node)
    {
        labelName = name;
        labelId = id;
    }

    internal int
    GetId ()
    {
        int id;
        id = labelId;
        return id;
    }

    internal string
    GetName ()
    {
        string name;
        name = labelName;
        return name;
    }

    override internal ReportElementBase
    Evaluate (bool flag, PageContext context, ReportElementBase element, int index = -1) =>
    throw new System.NotSupportedException(StringTable.Get(619090676));

    override internal void
    Visit (AnchorBase anchor)
    {
    }
}
