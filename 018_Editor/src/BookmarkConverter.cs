using System;
using System.Collections.Generic;
using ZenbeMex;
using ZenbeMex.Drawing;
using ZenbeMex.Fields;

/// <summary>
/// Converts Word bookmarks into HTML anchors.
/// </summary>
internal static class BookmarkConverter
{
    private const string HiddenBookmarkName = "HiddenBookmark";
    private const string IdAttributeName = "id";
    private const string BookmarkAttributeName = "data-bookmark";

    internal static Node ConvertBookmarkStart(BookmarkStart bookmarkStart, Element3 parent, bool registerOnly)
    {
        if (bookmarkStart == null)
            throw new ArgumentNullException("bookmarkStart", "Bookmark cannot be null.");
        if (parent == null)
            throw new ArgumentNullException("parent", "Parent element cannot be null.");

        string name = bookmarkStart.Name;
        if (name.Equals(HiddenBookmarkName, StringComparison.OrdinalIgnoreCase))
        {
            Node next = bookmarkStart.NextSibling;
            if (next != null && next.NodeType == NodeType.BookmarkEnd && ((BookmarkEnd)next).Name.Equals(HiddenBookmarkName, StringComparison.OrdinalIgnoreCase))
                return next.NextSibling;
            return next;
        }

        ButtonElement2 anchor = new ButtonElement2();
        string id = CssIdentifierValidator.ToIdentifier(name, true);
        anchor.FormValue(id);
        anchor.GetAttributes().Add(new DeclarationBlock(new CssDeclaration2(IdAttributeName, id)));
        if (!registerOnly)
        {
            if (parent.GetType() != typeof(ButtonElement2))
            {
                parent.PrependElement(anchor);
            }
            else
            {
                TextElement2 span = new TextElement2();
                span.GetAttributes().Add(new DeclarationBlock(new CssDeclaration2(IdAttributeName, id)));
                parent.PrependElement(span);
                parent.GetAttributes().Set(BookmarkAttributeName, id);
            }
        }
        else
        {
            ParagraphConverter.RegisterList(((NodeWrapper)parent).As().GetId(), anchor);
        }
        return bookmarkStart.NextSibling;
    }

    internal static Node ConvertBookmarkEnd(BookmarkEnd bookmarkEnd, Element3 parent, bool registerOnly)
    {
        if (bookmarkEnd == null)
            throw new ArgumentNullException("bookmarkEnd", "Bookmark cannot be null.");
        if (parent == null)
            throw new ArgumentNullException("parent", "Parent element cannot be null.");

        if (bookmarkEnd.Name.Equals(HiddenBookmarkName, StringComparison.OrdinalIgnoreCase))
            return bookmarkEnd.NextSibling;

        string id = CssIdentifierValidator.ToIdentifier(bookmarkEnd.Name, true);
        TextElement2 span = new TextElement2();
        span.GetAttributes().Add(new DeclarationBlock(new CssDeclaration2(IdAttributeName, id)));
        if (!registerOnly)
            parent.Prepend(span);
        else
            ParagraphConverter.RegisterList(((NodeWrapper)parent).As().GetId(), span);
        return bookmarkEnd.NextSibling;
    }

    internal static Node ConvertBookmarkRange(BookmarkStart bookmarkStart, Element3 parent, DeclarationCollection declarations, CssStylesheet stylesheet)
    {
        if (bookmarkStart == null)
            throw new ArgumentNullException("bookmarkStart", "Bookmark cannot be null.");
        if (parent == null)
            throw new ArgumentNullException("parent", "Parent element cannot be null.");
        if (stylesheet == null)
            throw new ArgumentNullException("stylesheet", "Stylesheet cannot be null.");

        string name = bookmarkStart.Name;
        bool hidden = name.Equals(HiddenBookmarkName, StringComparison.OrdinalIgnoreCase);
        Dictionary<string, byte> openBookmarks = new Dictionary<string, byte>();
        openBookmarks.Add(name, 0);
        if (hidden)
        {
            Node next = bookmarkStart.NextSibling;
            if (next != null && next.NodeType == NodeType.BookmarkEnd && ((BookmarkEnd)next).Name.Equals(HiddenBookmarkName, StringComparison.OrdinalIgnoreCase))
                return next.NextSibling;
            return next;
        }

        ButtonElement2 anchor = parent.PrependElement(new ButtonElement2());
        anchor.FormValue(name);
        Element3 target = anchor;
        Node current = bookmarkStart.NextSibling;
        while (current != null && openBookmarks.Count > 0)
        {
            NodeType nodeType = current.NodeType;
            switch (nodeType)
            {
                case NodeType.BookmarkStart:
                    BookmarkStart innerStart = (BookmarkStart)current;
                    string innerName = innerStart.Name;
                    if (openBookmarks.ContainsKey(innerName))
                        openBookmarks[innerName]++;
                    else
                        openBookmarks.Add(innerName, 0);
                    if (!innerName.Equals(HiddenBookmarkName, StringComparison.OrdinalIgnoreCase))
                    {
                        ButtonElement2 innerAnchor = parent.PrependElement(new ButtonElement2());
                        innerAnchor.FormValue(innerName);
                        target = innerAnchor;
                    }
                    current = innerStart.NextSibling;
                    break;
                case NodeType.BookmarkEnd:
                    BookmarkEnd innerEnd = (BookmarkEnd)current;
                    string endName = innerEnd.Name;
                    if (openBookmarks.ContainsKey(endName))
                    {
                        if (openBookmarks[endName] > 0)
                            openBookmarks[endName]--;
                        else
                            openBookmarks.Remove(endName);
                    }
                    current = innerEnd.NextSibling;
                    break;
                case NodeType.Run:
                    current = RunConverter.ConvertRuns((Run)current, target, declarations, stylesheet);
                    break;
                case NodeType.Shape:
                    Shape shape = (Shape)current;
                    ShapeHtmlConverter.Convert(shape, target, stylesheet);
                    current = shape.NextSibling;
                    break;
                case NodeType.FieldStart:
                    current = FieldRegistry.ConvertField((FieldStart)current, target, null, stylesheet);
                    break;
                default:
                    throw new NotSupportedException(string.Format("Node type \"{0}\" ({1}) is not supported inside bookmark \"{2}\".", nodeType.ToString(), current.GetType().FullName, name));
            }
        }
        return current;
    }

    internal static Node SkipEmptyBookmark(Node node)
    {
        if (node == null || node.NodeType != NodeType.BookmarkStart)
            return null;

        BookmarkStart bookmarkStart = node as BookmarkStart;
        if (bookmarkStart == null)
            throw new InvalidOperationException("Node is not a bookmark start.");

        if (!bookmarkStart.Name.Equals(HiddenBookmarkName, StringComparison.OrdinalIgnoreCase))
            return null;

        if (string.IsNullOrEmpty(bookmarkStart.Bookmark.Text))
            return bookmarkStart.Bookmark.BookmarkEnd.NextSibling;
        return null;
    }
}
