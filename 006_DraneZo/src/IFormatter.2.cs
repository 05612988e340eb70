/// <summary>
/// Turns any object into a string and exposes a primary uub.
/// </summary>
internal interface IFormatter
{
    string Format(object value);

    uub GetPrimary();
}
