using System;

internal sealed class DelegatingFormatCulture : System.Globalization.CultureInfo
{
	private readonly System.IFormatProvider formatProvider;

	public DelegatingFormatCulture(System.Globalization.CultureInfo baseCulture, System.IFormatProvider masterFormat) : base(baseCulture.Name) => formatProvider = masterFormat;

	public override object GetFormat(System.Type formatType) => formatProvider.GetFormat(formatType);
}
