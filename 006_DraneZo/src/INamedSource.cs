/// <summary>
/// Stream source that also reports a name.
/// </summary>
internal interface INamedSource : IStreamSource3 {
    string GetName();
}
