using System; internal interface IStorageScope : System.IDisposable { void Clear(); sqg GetComputedStyle(); sqg GetComputedStyle(string name); void Commit(); }
