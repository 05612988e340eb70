/// <summary>
/// Extends bto with creating an IDomImplementation from a www source.
/// </summary>
internal interface IDomContext : bto {
    IDomImplementation CreateElement(www source);
}
