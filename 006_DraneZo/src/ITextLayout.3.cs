/// <summary>
/// Declares laying out text into page contents, optionally within a given size.
/// </summary>
internal interface ITextLayout {
    PageContent[] LayoutText(TextLayoutOptions options);

    PageContent[] LayoutText(TextLayoutOptions options, System.Drawing.SizeF size);
}
