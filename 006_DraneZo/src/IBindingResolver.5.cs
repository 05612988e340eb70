/// <summary>
/// Eighteen Resolve overloads, each returning a BindingResult, chosen by options type: image, text,
/// HTML, XML, SVG, Markdown or EPUB. Every options type has a pair that takes either a
/// BindingTarget or a BindingContext together with a string path. Only image, XML, SVG and EPUB add
/// a third form that takes a BindingContext and an IStreamFactory instead of a path, so text, HTML
/// and Markdown resolve only against a path.
/// </summary>
internal interface IBindingResolver
{
    BindingResult Resolve(BindingTarget target, ImageBindingOptions options, string path);
    BindingResult Resolve(BindingContext context, ImageBindingOptions options, string path);
    BindingResult Resolve(BindingContext context, ImageBindingOptions options, IStreamFactory output);
    BindingResult Resolve(BindingTarget target, TextBindingOptions options, string path);
    BindingResult Resolve(BindingContext context, TextBindingOptions options, string path);
    BindingResult Resolve(BindingTarget target, HtmlBindingOptions options, string path);
    BindingResult Resolve(BindingContext context, HtmlBindingOptions options, string path);
    BindingResult Resolve(BindingTarget target, XmlBindingOptions options, string path);
    BindingResult Resolve(BindingContext context, XmlBindingOptions options, string path);
    BindingResult Resolve(BindingContext context, XmlBindingOptions options, IStreamFactory output);
    BindingResult Resolve(BindingTarget target, SvgBindingOptions options, string path);
    BindingResult Resolve(BindingContext context, SvgBindingOptions options, string path);
    BindingResult Resolve(BindingContext context, SvgBindingOptions options, IStreamFactory output);
    BindingResult Resolve(BindingTarget target, MarkdownBindingOptions options, string path);
    BindingResult Resolve(BindingContext context, MarkdownBindingOptions options, string path);
    BindingResult Resolve(BindingTarget target, EpubBindingOptions options, string path);
    BindingResult Resolve(BindingContext context, EpubBindingOptions options, string path);
    BindingResult Resolve(BindingContext context, EpubBindingOptions options, IStreamFactory output);
}
