/// <summary>
/// Storage with listener callbacks, read, write and temporary streams, a size and info, and a
/// filtered save into a stream.
/// </summary>
internal interface IStorage : System.IDisposable { void AddListener(Callback callback); void RemoveListener(Callback callback); System.IO.Stream OpenRead(); System.IO.Stream OpenWrite(); IPropertyDictionary GetInfo(); long GetSize(); System.IO.Stream OpenTemp(); void Save(IStreamFilter filter, IPropertyDictionary properties, System.IO.Stream stream); }
