/// <summary>
/// Checks the page size of the paper, background, footer and header layouts from the settings,
/// skipping any layout that is null. For the others, width and height are cast to float and passed
/// to ArgumentGuard.ThrowIfNotPositive, each with a message formatted with that layout's label.
/// </summary>
internal static class FontDescriptorMetrics
{
    public static void WriteDescriptorMetrics(PageSettings3 a)
    {
        CheckPageSize(a.GetPaper(), StringDecoder2.GetString(1580252934));
        CheckPageSize(a.GetBackground(), StringDecoder2.GetString(1580252945));
        CheckPageSize(a.GetFooter(), StringDecoder2.GetString(1580252962));
        CheckPageSize(a.GetHeader(), StringDecoder2.GetString(1580253135));
    }

    private static void CheckPageSize(PageLayout2 a, string name)
    {
        if (a != null)
        {
            ArgumentGuard.ThrowIfNotPositive((float)a.GetPageSize().GetWidth().GetValue(), string.Format(StringDecoder2.GetString(1580253145), name));
            ArgumentGuard.ThrowIfNotPositive((float)a.GetPageSize().GetHeight().GetValue(), string.Format(StringDecoder2.GetString(1580253070), name));
        }
    }
}
