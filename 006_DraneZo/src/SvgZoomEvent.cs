/*
 * Carries an SVG zoom event for scripts: the zoom rectangle, and the scale and translation both
 * before and after the zoom. Each value is published under its DOM name with a public getter and a
 * private setter.
 */
using System.Runtime.InteropServices;

/// <summary>
/// ComVisible, Scriptable and the DomName attributes expose the type and each property to script
/// under the DOM interface and member names given.
/// </summary>
[ComVisible(true)]
[Scriptable]
[DomName("SVGZoomEvent")]
[Priority((PriorityLevel)3)]
internal sealed class SvgZoomEvent : DomEvent
{
    /// <summary>
    /// The backing fields have no initializers, so each reads as its type's default until it is
    /// assigned inside this class.
    /// </summary>
    private AnimatedRect zoomRectScreen;

    private float previousScale;

    private Point2 previousTranslate;

    private float newScale;

    private Point2 newTranslate;

    [DomName("zoomRectScreen")]
    public AnimatedRect ZoomRectScreen
    {
        get
        {
            return this.zoomRectScreen;
        }
        // Setters are private, so from outside the class every property is read-only.
        private set
        {
            zoomRectScreen = value;
        }
    }

    [DomName("previousScale")]
    public float PreviousScale
    {
        get
        {
            return this.previousScale;
        }
        private set
        {
            previousScale = value;
        }
    }

    [DomName("previousTranslate")]
    public Point2 PreviousTranslate
    {
        get
        {
            return this.previousTranslate;
        }
        private set
        {
            previousTranslate = value;
        }
    }

    [DomName("newScale")]
    public float NewScale
    {
        get
        {
            return this.newScale;
        }
        private set
        {
            newScale = value;
        }
    }

    [DomName("newTranslate")]
    public Point2 NewTranslate
    {
        get
        {
            return this.newTranslate;
        }
        private set
        {
            newTranslate = value;
        }
    }
}
