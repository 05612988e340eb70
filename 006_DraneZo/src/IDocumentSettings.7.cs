/*
 * Document settings contract covering a timestamp, title and name, visibility, compact and
 * editable flags, a list of ShapeBase items, token and value lists, string joining and
 * replacement, options, a cache, a filter and registration of named owf handlers. The hidden,
 * collapsed, expanded and strict flags have setters only, so this interface cannot read them back.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System;

       internal interface IDocumentSettings
    {
        System.DateTime GetTimestamp();
        System.Collections.Generic.IList<ShapeBase > GetItems();
        bool IsVisible();
        bool HasErrors();
        bool IsCompact();
        bool IsEditable();
        gio GetCache();
        string JoinValues(string first , string second);
        IValueConverter2 GetResult();
        string Replace(string oldValue , string newValue);
        string Substitute(string oldValue , string newValue);
        string GetTitle();
        string GetName();
        /// <summary>
        /// Text is passed by ref, so an implementation may replace the caller's string while it
        /// also returns the token list.
        /// </summary>
        System.Collections.Generic.List<string> ParseTokens(ref string text , nux.nva mode);
        tak GetOptions();
        void SetCompact(bool compact);
        void Register(string name , owf handler);
        void SetTokens(System.Collections.Generic.List<string> tokens);
        void SetCollapsed(bool collapsed);
        void SetTimestamp(System.DateTime timestamp);
        void SetFilter(psd filter);
        void SetValues(string key , System.Collections.Generic.List<string> values);
        void AddItem(ShapeBase item);
        void SetHidden(bool hidden);
        void SetVisible(bool visible);
        void Clear();
        void SetTitle(string title);
        void SetOptions(tak options);
        void SetStrict(bool strict);
        void Refresh();
        void SetExpanded(bool expanded);
        void SetEditable(bool editable);
    }
