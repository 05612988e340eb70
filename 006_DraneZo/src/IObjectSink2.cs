/// <summary>
/// Declares one Accept method that takes any object and returns nothing.
/// </summary>
internal interface IObjectSink2
{
void Accept(object enumerator);
}
