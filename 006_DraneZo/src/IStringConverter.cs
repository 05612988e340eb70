/*
 * Text form for a CultureInfo, and TryParse reporting success as a bool.
 */
using System.Globalization;

internal interface IStringConverter

{

	public abstract string ToText(CultureInfo culture);

	public abstract bool TryParse(string text);
}
