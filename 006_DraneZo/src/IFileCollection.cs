/*
 * Holds named file entries together with a compression setting; a file is added from a stream or
 * from a byte array, with a name and a comment.
 */
using System;

interface IFileCollection : System.Collections.Generic.IEnumerable<INamedValue>, System.Collections.IEnumerable, IDisposable
{

    CompressionLevel GetFileSettings();

    void SetFileSettings(CompressionLevel level);

    INamedValue AddFile(string name, string comment, System.IO.Stream content);

    INamedValue AddFile(string name, string comment, byte[] content);

    void Remove(System.IO.Stream content);
}
