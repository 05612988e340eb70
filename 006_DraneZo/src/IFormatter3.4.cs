/// <summary>
/// Formats any value as text using an IAnimationContext.
/// </summary>
internal interface IFormatter3 {
  string Format(object value, IAnimationContext context);
}
