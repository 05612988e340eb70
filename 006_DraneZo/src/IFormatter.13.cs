/// <summary>
/// Formats any object as a string under the given options.
/// </summary>
internal interface IFormatter {
	string Format(object value, FormatOptions options);
}
