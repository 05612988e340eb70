/// <summary>
/// Script-visible file entry exposing a read-only name and a last-modified time stored as a long.
/// </summary>
[global::System.Runtime.InteropServices.ComVisible(true)]
[DomAttribute]
[ElementKind((ApiLevel)3)]
internal interface IFileEntry : rj {
string Name {
get;
}
long LastModified {
get;
}
}
