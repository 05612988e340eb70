/*
 * Read-only rectangle bound under the name DOMRectReadOnly. Its eight double getters map to the
 * lowercase names x, y, width, height, left, top, right and bottom, and it has no setters, so
 * bound code can only read it.
 */
#pragma warning disable
[ElementAttribute]
[BindingName("DOMRectReadOnly")]
internal interface IRectReadOnly
{
    [BindingName("x")]
    double X2
    {
        get;
    }

    [BindingName("y")]
    double Y2
    {
        get;
    }

    [BindingName("width")]
    double Width2
    {
        get;
    }

    [BindingName("height")]
    double Height2
    {
        get;
    }

    [BindingName("left")]
    double Left3
    {
        get;
    }

    [BindingName("top")]
    double Top3
    {
        get;
    }

    [BindingName("right")]
    double Right3
    {
        get;
    }

    [BindingName("bottom")]
    double Bottom3
    {
        get;
    }
}
