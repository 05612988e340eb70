/// <summary>
/// Exposes an inner IPaint through GetInner.
/// </summary>
internal interface IHasXps {
    IPaint GetInner();
}
