/// <summary>
/// Single-method source that returns a context object of type aay.
/// </summary>
internal interface IContextSource {
    aay GetContext();
}
