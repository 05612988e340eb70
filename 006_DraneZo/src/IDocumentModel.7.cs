/*
 * Broad document-model contract that combines argument parsing and storage, path and text helpers,
 * and entry and item registration. It also holds many boolean state flags with setters, options,
 * settings, a renderer, a caption and a timestamp, and Bind attaches a ConversionSource.
 */
using System;
using System.Collections.Generic;

internal interface IDocumentModel
{
    /// <summary>
    /// The text is passed by ref, so an implementation may rewrite the caller's string while it
    /// returns the parsed argument list.
    /// </summary>
    List<string> ParseArguments(ref string text, aakb.aakd mode);
    void SetArguments(List<string> arguments);
    string JoinPath(string first, string second);
    void Clear();
    void AddEntry(string name, rqa entry);
    string ReplaceSuffix(string text, string suffix);
    string PrependText(string text, string prefix);
    string GetLocation();
    void SetLocation(string location);
    pjb GetOptions();
    void SetOptions(pjb options);
    bool IsOpen();
    void SetOpen(bool open);
    void SetVisible(bool visible);
    bool IsEnabled();
    void SetEnabled(bool enabled);
    void SetSelected(bool selected);
    void SetExpanded(bool expanded);
    void Bind(ConversionSource source);
    void Refresh();
    IList<IFormatRequest> GetItems();
    void AddItem(IFormatRequest item);
    string GetCaption();
    IConverter2 GetRenderer();
    void AddArguments(string name, List<string> arguments);
    bool IsLoaded();
    void SetLoaded(bool loaded);
    bool IsBusy();
    void SetBusy(bool busy);
    DateTime GetTimestamp();
    void SetTimestamp(DateTime timestamp);
    cgx GetSettings();
}
