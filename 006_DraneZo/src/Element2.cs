using System;
using System.Drawing;

/// <summary>
/// Represents element of the document.
/// </summary>
[Serializable]
internal abstract class Element2 : Node5
{
    #region Fields

    /// <summary>
    /// Starts at zero, because no constructor sets it.
    /// </summary>
    private float scale;

    private string label;

    private StyledElement3 container;

    /// <summary>
    /// Kept in step with the container by SetContainer, but SetHasContainer can set it on its own.
    /// </summary>
    private bool hasContainer;

    private PointF position = PointF.Empty;

    private bool visible = true;

    /// <summary>
    /// Starts as an empty string, while the label stays null when the parameterless constructor is
    /// used.
    /// </summary>
    private string description = string.Empty;
    #endregion
    #region Constructors

    /// <summary>
    /// Initializes a new instance of the <see cref="Element2"/> class.
    /// </summary>
    /// <param name="leftTop">Default left top coordinates for this element.</param>
    /// <param name="text">Text of this element.</param>
    protected Element2(PointF leftTop, string text)
    {
        this.position = leftTop;
        this.label = text;
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="Element2"/> class.
    /// </summary>
    protected Element2()
    {
    }
    #endregion

    public abstract RectangleF GetBounds();

    public float GetScale()
    {
        return this.scale;
    }

    public void SetScale(float value)
    {
        this.scale = value;
    }

    /// <summary>
    /// Gets the location of the element.
    /// </summary>
    public PointF GetPosition()
    {
        return this.position;
    }

    public void SetPosition(PointF value)
    {
        this.position = value;
    }

    /// <summary>
    /// Gets the text of the element.
    /// </summary>
    public string GetLabel()
    {
        return this.label;
    }

    internal void SetLabel(string value)
    {
        this.label = value;
    }

    public bool IsVisible()
    {
        return this.visible;
    }

    public void SetVisible2(bool value)
    {
        this.visible = value;
    }

    internal bool HasContainer()
    {
        return this.hasContainer;
    }

    internal void SetHasContainer(bool value)
    {
        this.hasContainer = value;
    }

    public string GetDescription()
    {
        return this.description;
    }

    public void SetDescription(string value)
    {
        this.description = value;
    }

    public StyledElement3 GetContainer()
    {
        return this.container;
    }

    /// <summary>
    /// Setting null also clears the flag, so HasContainer reports false afterwards.
    /// </summary>
    public void SetContainer(StyledElement3 value)
    {
        this.container = value;
        this.hasContainer = this.container != null;
    }

    /// <summary>
    /// Releases resources held by this element and its container.
    /// </summary>
    internal override void ReleaseResources()
    {
        if (this.disposed)
        {
            return;
        }

        if (this.container != null)
        {
            // The container is released before the base class, while this element still holds the
            // reference.
            this.container.ReleaseResources();
        }

        base.ReleaseResources();
    }
}
