/*
 * NumericInterval holds either one double or a start/end range and prints itself in invariant
 * culture. DiagramPageExporter feeds a diagram into a ShapeLinkSink on Reset: first every color
 * entry, then one named transform per page, built from the page's scale and height.
 */
using System;
using Microsoft.Win32;
using System.Security.Cryptography;
using System.Resources;
using System.Drawing;
using Aspose.Diagram;

sealed class NumericInterval
{
	/// <summary>
	/// Stays NaN for ranges, because FromRange sets only the range fields; FromValue leaves IsRange
	/// false.
	/// </summary>
	public double SingleValue = Double.NaN;
	public double RangeStart;
	public double RangeEnd;
	public bool IsRange;

    public NumericInterval() { }

	public static NumericInterval FromValue(double result_)
	{
		NumericInterval d = new NumericInterval();
		d.SingleValue = result_;
		return d;
	}

	public static NumericInterval FromRange(double scaleX, double scaleY)
	{
		NumericInterval d = new NumericInterval();
		d.RangeStart = scaleX;
		d.RangeEnd = scaleY;
		d.IsRange = true;
		return d;
	}

	public override string ToString()
	{
		if (IsRange)
		{
			// The range form wraps both bounds in three string-table pieces, each bound formatted
			// with the same invariant format.
			return StringTable.GetString2(-231417474) + ToStringHelper(RangeStart) + StringTable.GetString2(-231417499) + ToStringHelper(RangeEnd) + StringTable.GetString2(-231417482);
		}
		else
		{
			return ToStringHelper(SingleValue);
		}
	}

	private static string ToStringHelper(double val)
	{
		return val.ToString(StringTable.GetString2(-231363616), System.Globalization.CultureInfo.InvariantCulture);
	}
}
internal sealed class DiagramPageExporter : ShapeGeometryBase
{
    private Diagram m_diagram;
    private ShapeLinkSink m_PFAC;

    public DiagramPageExporter(Diagram diagram, ShapeLinkSink pfac)
    {
        m_diagram = diagram;
        m_PFAC = pfac;
    }

    public override void Reset()
    {
        // Colors are added before pages, and the indexes returned by AddAndGetIndex are discarded.
        foreach (ColorEntry entry in m_diagram.Colors)
        {
            m_PFAC.GetConnections().AddAndGetIndex(entry.Color);
        }

        foreach (Page page in m_diagram.Pages)
        {
            m_PFAC.GetDataSets().AddAndGetIndex(new NamedReference(page.NameU, GetTransform(page))); //transform
        }
    }

    private TransformMatrix GetTransform(Page page)
    {
        float scale = GetScale(page);
        float height = GetHeight(page);

        // The y scale is negated and the page height used as offset, while x keeps the positive
        // scale.
        return new TransformMatrix(scale, 0, 0, -1 * scale, 0, height);
    }

    private float GetScale(Page page)
    {
        PageSheet pageSheet = page.PageSheet;
        PageProps pageProps = pageSheet.PageProps;

        // 96 times PageScale divided by DrawingScale. For example, PageScale 1 and DrawingScale 2
        // give 48. A DrawingScale of zero yields infinity or NaN rather than an exception.
        return (float)(96 * pageProps.PageScale.Value / pageProps.DrawingScale.Value);
    }

    private float GetHeight(Page page)
    {
        PageSheet pageSheet = page.PageSheet;
        PageProps pageProps = pageSheet.PageProps;

        // Uses the same factor as GetScale times PageHeight. For example, height 11 with PageScale
        // 1 and DrawingScale 2 gives 528.
        return (float)(96 * pageProps.PageHeight.Value * pageProps.PageScale.Value / pageProps.DrawingScale.Value);
    }
}
