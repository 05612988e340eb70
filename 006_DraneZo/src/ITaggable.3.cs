/*
 * Item with a display name, a tag list and BoxRect settings, all replaceable through setters.
 */
using System.Collections.Generic;

internal interface ITaggable
{
    string GetDisplayName();

    void SetDisplayName(string displayName);

    List<string> GetTags();

    void SetTags(List<string> tags);

    BoxRect GetSettings();

    void SetSettings(BoxRect settings);
}
