// File: SvgStopElement.cs
using System.Runtime.InteropServices;

[ComVisible(true)]
[Scriptable]
[DomName("SVGStopElement")]
[Priority(PriorityLevel.Normal)]
internal sealed class SvgStopElement : SvgElement
{
    /// <summary>
    /// Null until Offset is first read, then reused.
    /// </summary>
    private FloatAnimatedBinding offset;

    [DomName("offset")]
    public AnimatedLength3 Offset
    {
        get
        {
            // First access binds this element to the table-named attribute; later reads return
            // values from that same binding.
            if (offset == null)
            {
                offset = new FloatAnimatedBinding(this, StringTable5.Lookup(-845016278));
            }

            return offset.GetValue();
        }
    }
}
