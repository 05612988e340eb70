/*
 * Exposes the HTML label element to the DOM layer; both string properties read their attribute
 * through cfjo with an empty-string default and write it through cfjq.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[DomInterface]
[DomName("HTMLLabelElement")]
[Exposure(ExposureLevel.Public)]
internal sealed class LabelElement : ElementBase2
{
    private tbo labeledElement;

    [DomName("")]
    public string For
    {
        get
        {
            return cfjo(eyv.ezi.bpxh, string.Empty);
        }
        set
        {
            cfjq(eyv.ezi.bpxh, value);
        }
    }

    [DomName("accessKey")]
    public string AccessKey
    {
        get
        {
            return cfjo(eyv.ezi.bpvi, string.Empty);
        }
        set
        {
            cfjq(eyv.ezi.bpvi, value);
        }
    }
}
