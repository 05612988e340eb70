using System.Runtime.InteropServices;

/// <summary>
/// Script sees this type as HTMLFieldSetElement, and only in window scope.
/// </summary>
[ComVisible(true)]
[DomInterface]
[DomName("HTMLFieldSetElement")]
[Exposure(ExposureLevel.Window)]
internal sealed class FieldSetElement : ElementBase2
{
    private tbo elements;
}
