/// <summary>
/// Declares one write method for each of four node kinds.
/// </summary>
internal interface IOutputTarget {
    void WriteNamedReference(NamedReference2 p0);
    void WriteItemCollector(ItemCollector4 p0);
    void WriteElementBounds(ElementBounds p0);
    void WriteLabeledNode(LabeledNode2 p0);
}
