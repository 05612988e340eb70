/*
 * Contract for a document session: reading and writing lines, combining and substituting strings,
 * and paired getters and setters for summary, options, dirty, saved and locked flags and
 * modification time, along with an item list, selection and query handler.
 */
using System;
using System.Collections.Generic;

internal interface IDocumentSession
{
    /// <summary>
    /// Because text is passed by ref, an implementation may replace the caller's string while it
    /// reads lines.
    /// </summary>
    List<string> ReadLines(ref string text, ReadAccess.Kind access);

    void WriteLines(List<string> lines);

    string Combine(string first, string second);

    void Reset();

    /// <summary>
    /// Bind links a name to a target; SetValues later supplies a list of strings for a name.
    /// </summary>
    void Bind(string name, BindTarget target);

    string Replace(string oldValue, string newValue);

    string Substitute(string name, string value);

    string GetSummary();

    void SetSummary(string summary);

    ViewOptions GetOptions();

    void SetOptions(ViewOptions options);

    bool IsEnabled();

    void SetEnabled(bool value);

    void SetActive(bool value);

    bool IsLocked();

    void SetLocked(bool value);

    void SetHidden(bool value);

    void SetReadOnly(bool value);

    void ImportFrom(ImportSource source);

    void Clear();

    IList<ListItem> GetItems();

    void AddItem(ListItem item);

    string GetTitle();

    IQueryHandler GetQueryHandler();

    void SetValues(string name, List<string> values);

    bool IsDirty();

    void SetDirty(bool value);

    bool IsSaved();

    void SetSaved(bool value);

    DateTime GetModified();

    void SetModified(DateTime value);

    SelectionInfo GetSelection();
}
