/*
 * Read-write document metadata made of a title, a keyword list, and custom data held in an ISlot.
 */
using System.Collections.Generic;

internal interface IDocumentInfo
{
    string GetTitle();
    void SetTitle(string title);
    List<string> GetKeywords();
    void SetKeywords(List<string> keywords);
    ISlot GetCustomData();
    void SetCustomData(ISlot data);
}
