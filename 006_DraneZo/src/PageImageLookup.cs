/// <summary>
/// Finds the image that a link in the action arguments points to and returns its content type and
/// bytes. It succeeds only when the link has a target, the resource exists and is the default, its
/// content type is non-null and equal to its thumbnail value, and its data is non-null. On any
/// failure both outputs stay null.
/// </summary>
internal static class PageImageLookup
{
    public static bool TryGetImage(ActionArgs args, out ContentTypeValue contentType, out byte[] data)
    {
        contentType = null;
        data = null;
        if (!args.GetLink().HasTarget())
        {
            return false;
        }

        IImageResource resource = args.GetDocument().GetResources().GetImages()[args.GetLink().GetTarget().Href];
        if (resource == null || !resource.IsDefault())
        {
            return false;
        }

        ContentTypeValue value = resource.GetContentType();
        if (value == null || value != resource.GetThumbnail())
        {
            return false;
        }

        byte[] array = resource.GetData();
        if (array == null)
        {
            return false;
        }

        contentType = value;
        data = array;
        return true;
    }
}
