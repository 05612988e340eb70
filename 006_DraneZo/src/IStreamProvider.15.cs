/// <summary>
/// Stream host that opens streams by name and stores streams it is given.
/// </summary>
internal interface IStreamProvider : IStreamHost {
    System.IO.Stream Open(string name);
    void Store(System.IO.Stream stream);
}
