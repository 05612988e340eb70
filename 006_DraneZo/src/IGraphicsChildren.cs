/// <summary>
/// A list of IStyleSheetSource children with AddChild, the same shape as IGraphicsChildList.
/// </summary>
internal interface IGraphicsChildren {
    System.Collections.Generic.List<IStyleSheetSource> GetChildren();
    void AddChild(IStyleSheetSource child);
}
