/// <summary>
/// Formats chars and ints, nullable or not, as strings, and maps strings or chars back to ints or a
/// char, with a prefix and suffix. IFileList is a COM-visible, scriptable enumeration of IFileInfo
/// with a read-only int indexer exposed as item.
/// </summary>
internal interface IValueFormatter {
string Format(char p0);
string Format(System.Nullable<char> p0);
string Format(int p0);
string Format(System.Nullable<int> p0);
int GetValue(string p0);
int GetValue(char p0);
char Parse(string p0);
string Prefix();
string Suffix();
}
[System.Runtime.InteropServices.ComVisible(true)]
[Scriptable]
[DomName("FileList")]
[Priority(PriorityLevel.High)]
internal interface IFileList : System.Collections.Generic.IEnumerable<IFileInfo>, System.Collections.IEnumerable {
[System.Runtime.CompilerServices.IndexerName("Item")]
[DomName("item")]
IFileInfo this[int index] {
get;
}
}
