/*
 * ITextCodec that opens a Stream from a string and saves a given Stream.
 */
using System.IO;

#pragma warning disable CS0660, CS0661, CS8631, CS8633, CS8765, CS9182, CS0282, CS0067, CS8981, CS0108, CS0109, CS8597, CS0114
internal interface IStreamStore : ITextCodec {
    Stream OpenStream(string p0);
    void SaveStream(Stream p0);
}
