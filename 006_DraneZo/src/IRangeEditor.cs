/// <summary>
/// Merges, splits, applies, styles and removes ranges given as font options, and the last three
/// take an insert rule.
/// </summary>
internal interface IRangeEditor
{
void MergeRange(FontOptions text, FontOptions html);
void SplitRange(FontOptions text);
void ApplyRange(FontOptions text, FontOptions html, InsertRule options, bool downloadFallback);
void StyleRange(FontOptions html, InsertRule options);
void RemoveRange(FontOptions html);
} // END interface
