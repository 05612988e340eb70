/*
 * Extends ITextNormalizer with access to an mam page and its text. FormatText takes trim and
 * normalize flags. GetChar and GetEntry read by index, GetItems reads a buffer's SequenceItem
 * array, and most readers have an overload with a raw flag. Lookup writes into the caller's
 * CharBuffer, which is passed by ref.
 */
using System.Runtime;
using System.Runtime.CompilerServices;
using System.Linq;
using System.Linq.Expressions;
using System.Xml.Serialization;
using System.Web;
using System.Net.Cache;
using DraneZo.CompatibilityProperties.Ivy;
#pragma warning disable CS1699, CS1998, CS0693

internal interface IPageContext : ITextNormalizer
{
    mam GetPage();

    void Refresh();

    string FormatText(string text, bool trim, bool normalize);

    void SetVisible(ITextBuffer buffer, bool visible);

    char GetChar(int index, bool raw);

    void Lookup(int index, bool raw, ref CharBuffer buffer);

    SequenceItem[] GetItems(ITextBuffer buffer);

    SequenceItem[] GetItems(ITextBuffer buffer, bool raw);

    SequenceItem GetEntry(int index);

    SequenceItem GetEntry(int index, bool raw);
}
