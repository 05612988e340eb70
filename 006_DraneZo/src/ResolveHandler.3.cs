/// <summary>
/// Callback that turns an owner and a value into a BinaryBase.
/// </summary>
internal delegate BinaryBase ResolveHandler(ConversionOwner owner, object value);
