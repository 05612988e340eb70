using System;
#pragma warning disable 0649
#pragma warning disable 0169

/// <summary>
/// Represents the &lt;frame&gt; element.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[Scriptable]
[DomName("HTMLFrameElement")]
[Priority(PriorityLevel.Normal)]
internal sealed class HtmlFrameElement : HtmlElement
{
    /// <summary>
    /// Not read or written by any member shown here.
    /// </summary>
    private Context4 context;
    /// <summary>Gets or sets the  border style that surrounds a document. </summary>
    /// <returns>A <see cref="T:System.String"/> that contains the border style that surrounds a document. </returns>
    [DomName("frameBorder")]
    public string FrameBorder
    {
        // Each string property reads its attribute through GetStyleValue with string.Empty as the
        // default, so an absent attribute does not come back as null from this call. The setter
        // passes the value through unchanged.
        get { return this.GetStyleValue(AttributeNames.nmp.diua, string.Empty); }
        set { this.SetStyleValue(AttributeNames.nmp.diua, value); }
    }
    /// <summary>Gets or sets the URI of a long description of the document. </summary>
    /// <returns>A <see cref="T:System.String"/> that contains the URI of a long description of the document. </returns>
    [DomName("longDesc")]
    public string LongDesc
    {
        get { return this.GetStyleValue(AttributeNames.nmp.diub, string.Empty); }
        set { this.SetStyleValue(AttributeNames.nmp.diub, value); }
    }
    /// <summary>Gets or sets the height in pixels of the area between the top and bottom borders of a document and its content. </summary>
    /// <returns>A <see cref="T:System.String"/> that contains the height in pixels of the area between the top and bottom borders of a document and its content. </returns>
    [DomName("marginHeight")]
    public string MarginHeight
    {
        get { return this.GetStyleValue(AttributeNames.nmp.diuc, string.Empty); }
        set { this.SetStyleValue(AttributeNames.nmp.diuc, value); }
    }
    /// <summary>Gets or sets the width in pixels of the area between the left and right borders of a document and its content. </summary>
    /// <returns>A <see cref="T:System.String"/> that contains the width in pixels of the area between the left and right borders of a document and its content. </returns>
    [DomName("marginWidth")]
    public string MarginWidth
    {
        get { return this.GetStyleValue(AttributeNames.nmp.diud, string.Empty); }
        set { this.SetStyleValue(AttributeNames.nmp.diud, value); }
    }
    /// <summary>Gets or sets the frame name. </summary>
    /// <returns>A <see cref="T:System.String"/> that contains the frame name. </returns>
    [DomName("name")]
    public string Name
    {
        // The name keyed by disr sits outside the diua to diug run that the other frame attributes
        // use.
        get { return this.GetStyleValue(AttributeNames.nmp.disr, string.Empty); }
        set { this.SetStyleValue(AttributeNames.nmp.disr, value); }
    }
    /// <summary>Gets or sets a value indicating whether the user can resize frames. </summary>
    /// <returns>A <see cref="T:System.Boolean"/> that contains the value indicating whether the user can resize frames. </returns>
    [DomName("noResize")]
    public bool NoResize
    {
        // This is a boolean attribute, read and written through AttributeAccessor rather than as a
        // string. The setter always passes a non-null bool? value.
        get { return AttributeAccessor.cuef(this, AttributeNames.nmp.diue); }
        set { AttributeAccessor.cueg(this, AttributeNames.nmp.diue, new bool?(value)); }
    }
    /// <summary>Gets or sets the way the frame handles the display of documents that do not fit inside the frame. </summary>
    /// <returns>A <see cref="T:System.String"/> that contains the way the frame handles the display of documents that do not fit inside the frame. </returns>
    [DomName("scrolling")]
    public string Scrolling
    {
        get { return this.GetStyleValue(AttributeNames.nmp.diuf, string.Empty); }
        set { this.SetStyleValue(AttributeNames.nmp.diuf, value); }
    }
    /// <summary>Gets or sets the URI of a document to display in the frame. </summary>
    /// <returns>A <see cref="T:System.String"/> that contains the URI of a document to display in the frame. </returns>
    [DomName("src")]
    public string Src
    {
        // Src is returned as the raw attribute string, the same way as the other string
        // properties.
        get { return this.GetStyleValue(AttributeNames.nmp.diug, string.Empty); }
        set { this.SetStyleValue(AttributeNames.nmp.diug, value); }
    }
}
