/*
 * Delegates for writing a named stream and for opening one by name.
 */
using System.IO;

internal delegate void WriteStreamHandler(string name, System.IO.Stream stream);

internal delegate System.IO.Stream OpenStreamHandler(string name);
