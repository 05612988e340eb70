/// <summary>
/// Matrix source that also exposes a layout node and an array of double values.
/// </summary>
internal interface IMatrixHolder : IMatrixSource {
    IDocumentNode2 Layout();
    double[] Values();
}
