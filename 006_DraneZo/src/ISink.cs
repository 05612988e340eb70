/// <summary>
/// Accepts any object value through one Accept call.
/// </summary>
internal interface ISink
{
    void   Accept(object value);
}
