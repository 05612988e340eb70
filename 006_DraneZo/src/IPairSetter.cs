/// <summary>
/// Contract that sets the first and second string parts of a pair.
/// </summary>
internal interface IPairSetter
{
    void SetFirst(string value);
    void SetSecond(string value);
}
