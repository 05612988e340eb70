/// <summary>
/// Exposes a single untyped tag object through GetTag.
/// </summary>
internal interface IValueHolder2 {
object GetTag();
}
