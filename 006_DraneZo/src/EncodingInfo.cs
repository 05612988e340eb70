/// <summary>
/// Declares a handler for one shown character, plus a conversion context accessor.
/// </summary>
internal interface EncodingInfo {
    void HandleTextShow(TextSegment3 args, char character, int offset, DraneZo.Page page, TextCollector2 state);
    IConversionContext Context();
}
