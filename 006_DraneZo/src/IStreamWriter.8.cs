using System.IO; using System; internal interface IStreamWriter { void Write(rir source, System.IO.Stream stream); void Write(rir source, string path); }
