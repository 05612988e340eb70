/*
 * Abstract base for a named image that belongs to an ImageOwner and carries a size and separate
 * horizontal and vertical resolutions. The short constructor keeps the defaults of 72 by 72 for
 * the size and 72 for each resolution; the long one sets all of them. The name and resolutions are
 * fixed after construction, while subclasses can change the size through SetSize.
 */
using System.Drawing;

internal abstract partial class ResourceImage
{
    private readonly string name;

    private ResourceImage.ImageOwner owner;

    private Size size = new Size(72, 72);

    private float horizontalResolution = 72f;

    private float verticalResolution = 72f;

    internal ResourceImage(ResourceImage.ImageOwner owner, string name, Size size, float horizontalResolution, float verticalResolution)
    {
        this.owner = owner;
        this.name = name;
        this.size = size;
        this.horizontalResolution = horizontalResolution;
        this.verticalResolution = verticalResolution;
    }

    internal ResourceImage(ResourceImage.ImageOwner owner, string name)
    {
        this.owner = owner;
        this.name = name;
    }

    internal ResourceImage.ImageOwner GetOwner()
    {
        return owner;
    }

    protected Size GetSize()
    {
        return size;
    }

    protected void SetSize(Size value)
    {
        size = value;
    }

    internal float GetHorizontalResolution()
    {
        return horizontalResolution;
    }

    internal float GetVerticalResolution()
    {
        return verticalResolution;
    }

    internal string GetName()
    {
        return name;
    }

    /// <summary>
    /// The page number is ignored here, so every page reports the same size unless a subclass
    /// overrides this.
    /// </summary>
    internal virtual Size GetSizeForPage(int page)
    {
        return size;
    }
}
