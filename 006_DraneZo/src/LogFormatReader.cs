/// <summary>
/// Reader type whose CreateInstance returns a new LogFormatReader, whose element name comes from
/// GetFormatName, and which offers one file filter.
/// </summary>
internal sealed class LogFormatReader : aaye
{
	internal override dir CreateInstance()
	{
		return new LogFormatReader();
	}

	internal static string GetFormatName()
	{
		return StringTable.bcuv(516722711);
	}

	internal override string GetElementName()
	{
		return GetFormatName();
	}

	internal override string[] GetFileFilters()
	{
		return new string[1] { yib.gizs() };
	}
}
