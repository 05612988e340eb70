/// <summary>
/// Returns an object selected by a generic type argument, typed as object.
/// </summary>
internal interface IObjectProvider : akc, yvv {
    object GetObject<T>();
}
