/// <summary>
/// Holds one optional IPathSegments content set through Receive. CreateTransform hands it the
/// DataSource with a null second argument, or yields ColorValue9.Transparent when there is none.
/// Duplicate gives the clone its own duplicated content and then copies the base steps.
/// </summary>
internal sealed class ContentWrapper : StepChainTransform
{
    private IPathSegments content;

    protected override ColorValue9 CreateTransform(DataSource dimension)
    {
        if (GetContent() != null)
        {
            return GetContent().Transform(dimension, null);
        }

        return ColorValue9.Transparent;
    }

    /// <summary>
    /// Clone this instance.
    /// </summary>
    /// <returns>The clone.</returns>
    public override IPathSegments Duplicate()
    {
        ContentWrapper contentWrapper = new ContentWrapper();

        if (GetContent() != null)
        {
            // The clone gets a duplicate of the content rather than sharing the same reference.
            contentWrapper.SetContent(GetContent().Duplicate());
        }

        CopyStepsTo(contentWrapper);

        return contentWrapper;
    }

    public override void Receive(IPathSegments instance)
    {
        SetContent(instance);
    }

    public IPathSegments GetContent()
    {
        return content;
    }

    public void SetContent(IPathSegments value)
    {
        content = value;
    }
}
