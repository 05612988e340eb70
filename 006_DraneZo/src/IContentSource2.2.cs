/// <summary>
/// Supplies content, the header, footer, margin, padding and border block regions, and a content
/// summary.
/// </summary>
internal interface IContentSource2 {
    ContentBlock GetContent();
    BlockRegion GetHeaderBlock();
    BlockRegion GetFooterBlock();
    BlockRegion GetMarginBlock();
    BlockRegion GetPaddingBlock();
    BlockRegion GetBorderBlock();
    ContentSummary GetSummary();
}
