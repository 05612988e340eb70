/*
 * Carries the data of a zoom change: the zoom rectangle in screen terms, plus the scale and
 * translation before and after the change. Each value is exposed read-only under its DOM name
 * through the DomName attributes.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[Exposed]
[DomName("SVGZoomEvent")]
[ApiVersion(ApiVersionKind.Svg)]
internal sealed class SvgZoomEvent : ChangeEventArgs
{
    #region private fields

    /// <summary>
    /// Backing fields for the properties below; their setters are private, so code outside this
    /// class cannot change these values.
    /// </summary>
    private SvgRect zoomRect;
    private float previousScale;
    private TranslatePoint previousTranslate;
    private float newScale;
    private TranslatePoint newTranslate;

    #endregion


    #region public properties

    [DomName("zoomRectScreen")]
    public SvgRect ZoomRectScreen 
    {
        get
        {
            return this.zoomRect;
        }
        private set
        {
            this.zoomRect = value;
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
            this.previousScale = value;
        }
    }

    [DomName("previousTranslate")]
    public TranslatePoint PreviousTranslate
    {
        get
        {
            return this.previousTranslate;
        }
        private set
        {
            this.previousTranslate = value;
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
            this.newScale = value;
        }
    }

    [DomName("newTranslate")]
    public TranslatePoint NewTranslate
    {
        get
        {
            return this.newTranslate;
        }
        private set
        {
            this.newTranslate = value;
        }
    }
    #endregion
}
