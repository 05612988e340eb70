/*
 * Declares an editor's state. It covers a string list read from text and replaced through
 * SetEntries, and string combining, joining and formatting helpers. It also holds a current name,
 * options, an item list and a flush step, together with open, visible, locked, default, dirty and
 * timestamp values. Several of these, such as expanded, read-only, dirty and style, have only a
 * setter declared.
 */
using System;
using DraneZo.Forms;
using DraneZo.Text;
using System.Collections.Generic;
using DraneZo;

internal interface IEditorState
{
    /// <summary>
    /// Text is passed by ref, so an implementation can change the caller's string as well as
    /// returning the entries.
    /// </summary>
    List<string> ReadEntries(ref string text, pva.pvc mode);
    void SetEntries(List<string> entries);
    string Combine(string first, string second);
    void Flush();
    void Write(string name, kgf value);
    string Join(string first, string second);
    string Format(string format, string value);
    string GetCurrentName();
    void SetCurrentName(string value);
    msg GetOptions();
    void SetOptions(msg options);
    bool IsOpen();
    void SetOpen(bool value);
    void SetExpanded(bool value);
    bool IsVisible();
    void SetVisible(bool value);
    void SetReadOnly(bool value);
    void SetDirty(bool value);
    void SetStyle(nvy style);
    void Reset();
    System.Collections.Generic.IList<fwx> GetItems();
    void AddItem(fwx item);
    string GetTitle();
    ISerializerFactory GetParent();
    void SetValues(string name, List<string> values);
    bool IsLocked();
    void SetLocked(bool value);
    bool IsDefault();
    void SetDefault(bool value);
    System.DateTime GetTimestamp();
    void SetTimestamp(System.DateTime value);
    qsb GetBorder();
}
