/// <summary>
/// Transforms a child node provider into a FontFile3.
/// </summary>
internal interface ITransformer {
    FontFile3 Transform(IChildNodeProvider provider);
}
