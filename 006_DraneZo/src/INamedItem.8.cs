/// <summary>
/// Stream source that also carries a string identifier.
/// </summary>
internal interface INamedItem : IStreamSource2 {
string GetIdentifier();
}
