using System.Diagnostics.CodeAnalysis;
using System.Drawing;

using Aspose.Slides;
using Aspose;

internal sealed class FillFormat
{
    private readonly ServiceHub hub;

    private FillType fillType;

    private Color color;

    private double width;

    private LineDashStyle dashStyle;

    private bool visible;

    internal FillFormat(ServiceHub serviceHub)
    {
        hub = serviceHub;
    }
}
