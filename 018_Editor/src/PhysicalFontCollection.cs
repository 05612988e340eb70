using System.Collections.Generic;
using ZenbeMex.Fonts;
using Aspose;

internal sealed class PhysicalFontCollection
{
    private readonly List<PhysicalFontInfo> fonts;

    internal PhysicalFontCollection()
    {
        fonts = new List<PhysicalFontInfo>();
    }
}
