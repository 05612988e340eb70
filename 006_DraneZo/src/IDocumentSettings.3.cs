/*
 * Gets and sets a document's title, its keyword list and its kx layout; keywords are passed as a
 * mutable List.
 */
using System.Collections.Generic;
internal interface IDocumentSettings {
    string GetTitle();
    void SetTitle(string title);
    List<string> GetKeywords();
    void SetKeywords(List<string> keywords);
    kx GetLayout();
    void SetLayout(kx layout);
}
