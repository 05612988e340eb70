/// <summary>
/// List of IStyleSheetSource children, with AddChild to add more.
/// </summary>
internal interface IGraphicsChildList {
    System.Collections.Generic.List<IStyleSheetSource> GetChildren();
    void AddChild(IStyleSheetSource child);
}
