/// <summary>
/// Serializer contract that writes a list of IPathNode items to an ndi and reads one back, creates
/// an rnf from ban and rhg or a ymy from ban and ser, and uses an rnf to resolve a target, apply a
/// style and bind a handler of either of two handler types.
/// </summary>
internal interface IObjectSerializer2
{
    void WriteItems(ndi p0, System.Collections.Generic.List<IPathNode> p1);

    IPathNode ReadItem(ndi p0);

    rnf CreateNode(ban p0, rhg p1);

    ymy CreateSerializedValue(ban p0, ser p1);

    oja ResolveTarget(rnf p0, tgg p1);

    lxn ApplyStyle(rnf p0, coe p1);

    nwk BindHandler(rnf p0, llm p1, yxq p2);

    nwk BindHandler(rnf p0, llm p1, ohq p2);
}
