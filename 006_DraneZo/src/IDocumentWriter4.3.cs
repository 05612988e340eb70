/// <summary>
/// Writes style sheets, CSS rule lists, single CSS rules or filtered elements as text to a
/// TextWriter. Each of these four kinds of write has two overloads, one without and one with form
/// field settings, so a caller with no settings can leave that argument out.
/// </summary>
internal interface IDocumentWriter4
{
    void WriteDocument(IStyleSheet2 p0, System.IO.TextWriter p1);
    void WriteDocument(IStyleSheet2 p0, System.IO.TextWriter p1, IFormFieldSettings p2);
    void WriteDocument(ICssRuleList p0, System.IO.TextWriter p1);
    void WriteDocument(ICssRuleList p0, System.IO.TextWriter p1, IFormFieldSettings p2);
    void WriteDocument(ICssRule2 p0, System.IO.TextWriter p1);
    void WriteDocument(ICssRule2 p0, System.IO.TextWriter p1, IFormFieldSettings p2);
    void WriteElement(ElementStore p0, WriteFilter p1, System.IO.TextWriter p2);
    void WriteElement(ElementStore p0, WriteFilter p1, System.IO.TextWriter p2, IFormFieldSettings p3);
}
