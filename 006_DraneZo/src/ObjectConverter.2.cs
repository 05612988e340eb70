/// <summary>
/// Delegate that converts an object value to a jbt within an mmy context.
/// </summary>
internal delegate jbt ObjectConverter(mmy context, object value);
