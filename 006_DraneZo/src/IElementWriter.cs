/// <summary>
/// IFormatter that renders a typed value to a string using a wxu context.
/// </summary>
internal interface IElementWriter<T> : IFormatter {
    string Format(T value, wxu context);
}
