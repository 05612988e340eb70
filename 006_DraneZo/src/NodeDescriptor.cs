internal sealed partial class NodeDescriptor : DescriptorBase2
{
    #region Private Fields

    /// <summary>
    /// Set only by the constructor below and read back through GetDepth.
    /// </summary>
    private int _depth;

    #endregion Private Fields

    #region Internal constructors

    /// <summary>
    /// allPartsCached picks the status passed to the base class: true gives
    /// ErrorCode.AllPartsCached, and false gives ErrorCode.PartiallyCached.
    /// </summary>
    internal NodeDescriptor(string code, bool allPartsCached, int pixels, int depth, ErrorInfo2 data)
        : base(code, allPartsCached ? ErrorCode.AllPartsCached : ErrorCode.PartiallyCached)
    {
        this.SetPixels(pixels);

        this.SetData(data);

        this._depth = depth;
    }

    #endregion Internal constructors

    #region Internal methods

    /// <summary>
    /// Builds a descriptor with ErrorCode.Ranged, sets the code again through SetCode, then stores
    /// data and both range bounds as given.
    /// </summary>
    internal static NodeDescriptor CreateRanged(string code, ErrorInfo2 data, long rangeStart, long rangeEnd)
    {
        var p = new NodeDescriptor(code, ErrorCode.Ranged);

        p.SetCode(code);

        p.SetData(data);
        p.SetRangeStart(rangeStart);
        p.SetRangeEnd(rangeEnd);
        return p;
    }

    /// <summary>
    /// CreateLiteral and CreateReference differ only in the ErrorCode they pass.
    /// </summary>
    internal static NodeDescriptor CreateLiteral(string code)
    {
        return new NodeDescriptor(code, ErrorCode.Literal);
    }

    internal static NodeDescriptor CreateReference(string code)
    {
        return new NodeDescriptor(code, ErrorCode.Reference);
    }

    internal int GetDepth()
    {
        return this._depth;
    }

    #endregion Internal methods
}
