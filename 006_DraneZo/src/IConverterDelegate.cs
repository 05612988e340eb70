/// <summary>
/// Defines a conversion callback that turns an atc source into an untyped object.
/// </summary>
internal delegate object IConverterDelegate(atc source);
