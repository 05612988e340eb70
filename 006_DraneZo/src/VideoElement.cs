/// <summary>
/// Exposes a video element's height and width as unsigned integers stored in attributes. Setters
/// write the number's decimal text.
/// </summary>
[Scriptable]
[DomName("HTMLVideoElement")]
internal sealed class VideoElement : ElementBaseDom
{
    [DomName("height")]
    internal uint Height
    {
        get
        {
            uint value;
            // A missing, empty, negative or non-numeric attribute, such as "-5", reads as 0.
            if (uint.TryParse(AttributeAccessor.cued(this, AttributeNames.nmp.dita), out value))
            {
                return value;
            }
            return 0u;
        }

        set
        {
            bdqr(AttributeNames.nmp.dita, value.ToString());
        }
    }

    [DomName("width")]
    internal uint Width
    {
        get
        {
            uint value;
            if (uint.TryParse(AttributeAccessor.cued(this, AttributeNames.nmp.disw), out value))
            {
                return value;
            }
            return 0u;
        }

        set
        {
            bdqr(AttributeNames.nmp.disw, value.ToString());
        }
    }
}
