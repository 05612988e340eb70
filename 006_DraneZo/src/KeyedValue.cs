/// <summary>
/// Sized element that exposes a root RangeTable4 and a ushort kind through read-only getters, and
/// reports a fixed decoded string as its kind name.
/// </summary>
internal sealed class KeyedValue : SizedElementBase
{
    #region Fields
    private RangeTable4 rootNode;
    private ushort kind;
    #endregion

    #region Methods
    internal RangeTable4 GetRootNode()
    {
        return rootNode;
    }

    internal ushort GetKind()
    {
        return kind;
    }
    #endregion

    #region External Methods
    [System.Runtime.CompilerServices.SpecialName]
    internal override string GetKindName() => StringDecoder2.GetString(1580480053);
    #endregion
}
