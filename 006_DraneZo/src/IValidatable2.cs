/// <summary>
/// Single check reporting whether the object is currently valid.
/// </summary>
internal interface IValidatable2 {
    bool IsValid();
}
