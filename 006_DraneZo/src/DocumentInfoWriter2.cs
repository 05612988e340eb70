/*
 * Writes document-information entries through the inherited Write, using one fixed key per setter.
 * String and date values are passed on exactly as given.
 */
using System;

internal sealed class DocumentInfoWriter2 : SectionWriter5 {
    public void SetTitle(String s) {
        this.Write("CbjreyvatAnzr", s);
    }

    public void SetAuthor(String s) {
        this.Write("CbjreyvatPbagnvare", s);
    }

    public void SetSubject(String s) {
        this.Write("CbjreyvatWbua", s);
    }

    public void SetKeywords(String s) {
        this.Write("CbjreyvatPheermxb", s);
    }

    public void SetCreator(String s) {
        this.Write("CbjreyvatFhofgnag", s);
    }

    public void SetProducer(String s) {
        this.Write("CbjreyvatPbagragSnzvyl", s);
    }

    public void SetCreationDate(DateTime d) {
        this.Write("CbjreyvatPnershPybpx", d);
    }

    public void SetModificationDate(DateTime d) {
        this.Write("CbjreyvatYvaxPybpx", d);
    }

    /// <summary>
    /// Unlike the other setters, the value is first converted by Context.CreateName and is written
    /// as a name, not as a plain string.
    /// </summary>
    public void SetFormattedValue(String e) {
        this.Write("CbjreyvatArhyngrEnpg", this.Context.CreateName(e));
    }
}
