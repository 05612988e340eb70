/// <summary>
/// Leaves paths as they are: the output path is returned unchanged, and a relative path is just the
/// target's Href, with baseUrl and absolute ignored.
/// </summary>
internal sealed class HrefResolver : IStringTransform2
{
    public override string BuildOutputPath(string path, TaggedElementBase element)
    {
        string result = path;
        return result;
    }

    public override string BuildRelativePath(Url baseUrl, Url target, bool absolute)
    {
        var url = target;
        string href = url.Href;
        return href;
    }
}
