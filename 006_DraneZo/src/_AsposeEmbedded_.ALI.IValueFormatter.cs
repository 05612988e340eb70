/// <summary>
/// Formatter that turns a value of type T into text using an animation context.
/// </summary>
internal interface IValueFormatter<T> : IFormatter3
{
    string Format(T value, IAnimationContext context);
}
