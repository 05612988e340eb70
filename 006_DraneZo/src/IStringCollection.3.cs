/*
 * Script-visible string collection with an int indexer, Add, Remove and a text form; its length is
 * long, not int.
 */
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;

[ComVisible(true)]
[ExtensionKind(ElementKind.Script)]
internal interface IStringCollection : IEnumerable<string>, IEnumerable
{
    string GetText();
    long GetLength();

    string this[int index] { get; }

    void Add(string value);
    void Remove(string value);
}
