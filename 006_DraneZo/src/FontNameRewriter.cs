/*
 * Adjusts the target and image of a visual-element binding before handing it to the base class.
 */
using System;

internal sealed class FontNameRewriter : EntryCache
{
    public override void BindVisualElements(string url, string target, int width, int height, string image, bool isNotScaleImage)
    {
        string mappedTarget = target;

        string mappedURL = image;

        // For one specific target, the image gets a prefix built from another string's text before
        // its first '|' plus a separator, and the target is swapped.
        if (target == StringDecoder2.GetString(1581142674))
        {
            mappedURL = string.Concat(StringDecoder2.GetString(1581145387).Substring(0, StringDecoder2.GetString(1581145387).IndexOf('|')), StringDecoder2.GetString(1580589739), image);
            mappedTarget = StringDecoder2.GetString(1581145595);
        }

        base.BindVisualElements(url, mappedTarget, width, height, mappedURL, isNotScaleImage);
    }
}
