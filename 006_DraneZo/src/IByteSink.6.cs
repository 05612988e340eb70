/// <summary>
/// Takes byk data through Write and returns a string through GetResult.
/// </summary>
internal interface IByteSink
{
    void Write(byk data);
    string GetResult();
}
