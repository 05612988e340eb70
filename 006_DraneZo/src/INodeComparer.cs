/// <summary>
/// Compares nodes through an IBinaryWriter and finds node order through an IBinaryReader, updating
/// the node by reference.
/// </summary>
internal interface INodeComparer {
    long CompareNodes(IBinaryWriter writer, IDocumentNode node);
    void FindNodeOrder(IBinaryReader reader, ref IDocumentNode node);
}
