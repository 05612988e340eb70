/// <summary>
/// Reads a given length from a stream and reports success; a separate source creates items of type
/// T and reports whether more exist.
/// </summary>
internal interface IStreamReader2 {
    bool ReadFromStream(int length, System.IO.Stream stream);
}
internal interface IEnumerableSource : IFactoryBase, IValueReader2 {
    object CreateItem<T>();
    bool HasMore();
}
