internal interface IRenderState2
{
    StyleRecord GetStyleRecord();

    nbm Brush();

    MatrixValue Font();

    /// <summary>
    /// The result is meaningful only when TryRender returns true.
    /// </summary>
    bool TryRender(ICompressionFactory compression, IShapeFactory shapes, int index, IResourceSet resources, out aaon result);
}
