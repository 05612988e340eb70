/// <summary>
/// Formats any object to a string using a supplied context.
/// </summary>
internal interface IFormatter
{
    string Format(object value, wxu context);
}
