/*
 * Pairs a float size with a list of ContentItem objects; both fields are private and nothing here
 * exposes them.
 */
using System.Collections.Generic;

internal sealed class ContentBlock
{
    private float size;
    private List<ContentItem> items;
}
