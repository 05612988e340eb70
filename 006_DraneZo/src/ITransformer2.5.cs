/// <summary>
/// Transforms one content node at an index using parameter and context info.
/// </summary>
interface ITransformer2 {
    ContentNode Transform(int index, ContentNode node, ParamInfo info, ContextRef context);
}
