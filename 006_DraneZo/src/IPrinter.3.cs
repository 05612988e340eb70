/// <summary>
/// Adds to IComposer a Combine method that takes any object and returns mpa.
/// </summary>
internal interface IPrinter : IComposer
{
    mpa Combine(object value);
}
