/*
 * Disposable store opened and saved through callbacks, offering input, output and buffer streams,
 * a size, and processor-driven writes.
 */
using System.IO;

using DraneZo;

internal interface IDataStore : System.IDisposable
{
    void Open(Callback2 callback);

    void Save(Callback2 callback);

    System.IO.Stream GetInputStream();

    System.IO.Stream GetOutputStream();

    BorderStyle2 GetArguments();

    long GetSize();

    System.IO.Stream GetBuffer();

    void Write(IStreamProcessor processor, BorderStyle2 style, System.IO.Stream stream);
}
