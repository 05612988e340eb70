/*
 * Broad contract for an open document. It gives page and resource access with visitor hooks, and
 * accessors for annotation, font, visitor and form helpers. It also covers whole-document
 * operations such as saving, encryption, signing, repair, stamping and page transforms.
 */
using System.Globalization;
using System.Drawing;

internal interface IDocumentHandle
{
    void VisitPage(dwj page);
    dwj GetPage();
    void SetResources(pug resources);
    pug GetResources();
    void VisitResources(pug resources);
    IAnnotationRenderer GetAnnotations();
    IFormatResolver GetFonts();
    IVisitor5 GetVisitor();
    bool IsEncrypted();
    string GetFileName();
    void Save();
    void Close();
    void SetCulture(CultureInfo culture);
    void Validate();
    void Optimize();
    void Compress();
    void Decrypt();
    void SetPassword(string password);
    void Linearize();
    /// <summary>
    /// A stamp is described by a page number, text, font name and a System.Drawing SizeF size.
    /// </summary>
    void AddStamp(int pageNumber, string text, string fontName, SizeF size);
    void Sign();
    void Unsign();
    void Repair();
    IGraphicsWriter GetForms();
    void Rotate();
    void Crop();
    void Flatten();
    void Attach(object attachment);
}
