/*
 * Culture created from another culture's LCID that passes every GetFormat request to a supplied
 * format provider. Formatting therefore follows that provider, while the remaining culture data
 * come from the LCID.
 */
#pragma warning disable CS8981
#pragma warning disable CS0169
#pragma warning disable CS0414
#pragma warning disable CS0649
#pragma warning disable CS1591

using System;
using System.Globalization;

internal sealed class ProviderCulture : CultureInfo
{
    private readonly IFormatProvider formatProvider;

    public ProviderCulture(CultureInfo info, IFormatProvider formatProvider)
        : base(info.LCID)
    {
        this.formatProvider = formatProvider;
    }

    public override object GetFormat(Type formatType)
    {
        return formatProvider.GetFormat(formatType);
    }
}
