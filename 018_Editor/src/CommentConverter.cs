/*
 * Exports word-processing comments and their range markers into an HTML/CSS element tree, and also
 * lists or removes comments in a document or section, optionally by author. Per-document numbering
 * lives in a static dictionary of CommentIdState keyed by the target document's Guid, and one lock
 * guards it. ExportCommentNode must run first for a document: it creates the state and a comments
 * container, and GetCommentIndex and GetCommentsContainer index the dictionary directly, so
 * without that state they throw KeyNotFoundException. Range starts, range ends and comment bodies
 * all call GetCommentIndex with the comment id, so every marker of one comment carries the same
 * number. ReleaseCommentState finishes the container and drops the state.
 */
using System;
using System.Collections.Generic;
using System.Linq;

static partial class CommentConverter
{
    /// <summary>
    /// One entry per target document, added by ExportCommentNode on first use and removed by
    /// ReleaseCommentState.
    /// </summary>
    private static Dictionary<Guid, CommentIdState> states = new Dictionary<Guid, CommentIdState>();
    /// <summary>
    /// Every read or change of states and of a state's index map happens under this lock.
    /// </summary>
    private static object syncRoot = new object();

    /// <summary>
    /// Returns the number already given to this id, or gives it the next one. Example: lastIndex
    /// starts at 0, so the first new id gets 1 and the second gets 2; asking again for the first id
    /// returns 1 without changing lastIndex.
    /// </summary>
    private static ushort GetCommentIndex(HtmlCssDocument document, int id)
    {
        CommentIdState state;
        lock (syncRoot)
        {
            ushort index;
            Guid guid = document.GetId();
            // Throws if ExportCommentNode has not yet created state for this document.
            state = states[guid];
            if (state.GetIndices().ContainsKey(id))
            {
                index = state.GetIndices()[id];
            }
            else
            {
                CommentIdState current = state;
                // Numbers are handed out in first-seen order, whether the id first shows up on a
                // range start, a range end, a comment or an ancestor reference.
                ushort next = (ushort)(current.GetLastIndex() + 1);
                current.SetLastIndex(next);
                index = next;
                state.GetIndices().Add(id, index);
            }
            return index;
        }
    }

    /// <summary>
    /// Returns the container stored when the state was created; like GetCommentIndex it needs that
    /// state to exist.
    /// </summary>
    private static Element3 GetCommentsContainer(HtmlCssDocument document)
    {
        lock(syncRoot)
        {
            Guid key = document.GetId();
            return states[key].GetContainer();
        }
    }

    /// <summary>
    /// Adds the style block built from the document's CommentReference style only when the
    /// stylesheet lacks it, so later containers reuse the existing block. The new fragment is then
    /// put into parent with a fixed id.
    /// </summary>
    private static FragmentElement CreateCommentsContainer(ZenbeMex.DocumentBase document, Element3 parent, CssStylesheet stylesheet)
    {
        bool flag = !stylesheet.HasBlock(StringResolver.Resolve(-1069171887));
        StyleBlock block;
        if (flag)
        {
            block = StyleConverter.CreateStyleBlock(((ZenbeMex.Node)document).Document.Styles[ZenbeMex.StyleIdentifier.CommentReference], ((NodeWrapper)parent).As().IsCssRoot());
            stylesheet.Add(block);
        }
        FragmentElement container = parent.PrependElement<FragmentElement>(new FragmentElement());
        container.GetAttributes().SetId(StringResolver.Resolve(-1069171847));
        return container;
    }

    /// <summary>
    /// Returns false when no state exists for the document. Otherwise it returns the container's
    /// ChildCount result and removes the state.
    /// </summary>
    internal static bool ReleaseCommentState(HtmlCssDocument document, CssStylesheet stylesheet)
    {
        lock (syncRoot)
        {
            if (!states.ContainsKey(document.GetId()))
            {
                return false;
            }
        }
        Element3 parent = GetCommentsContainer(document);
        FragmentElement container = parent.As<FragmentElement>();

        // When ChildCount reports true, a trailing block is appended to the container with width
        // 33%, height 1em and left text alignment.
        bool flag = ((Element3)container).ChildCount();
        if (!flag)
        {
            ((NodeWrapper)container).As();
        }
        else
        {
            var block = new GenericBlockElement();
            DeclarationCollection declarations = StyleEntries.GetOrCreateEntries(container.AppendElement<GenericBlockElement>(block), null, stylesheet);
            declarations.Add(CssWidth.FromLength(GalnoRas.Editor.HtmlCss.Css.DataTypes.Length.FromValueWithUnit(33, GalnoRas.Editor.HtmlCss.Css.DataTypes.Length.Unit.Percent)));
            declarations.Add(Height.FromLength(GalnoRas.Editor.HtmlCss.Css.DataTypes.Length.FromValueWithUnit(1, GalnoRas.Editor.HtmlCss.Css.DataTypes.Length.Unit.Em)));
            declarations.Add(TextAlign.Left);
        }
        // With the state removed, a later export for the same document creates a new container and
        // starts numbering at 1 again.
        lock(syncRoot)
        {
            states.Remove(document.GetId());
        }
        return flag;
    }

    /// <summary>
    /// Checks all three arguments, makes sure this document has state, and then sends the node to
    /// the exporter for its type. It returns the node's next sibling so the caller can keep
    /// walking. Node types other than the three comment kinds throw ArgumentException.
    /// </summary>
    internal static ZenbeMex.Node ExportCommentNode(ZenbeMex.Node node, Element3 parent, CssStylesheet stylesheet)
    {
        if (node == null)
        {
            throw new ArgumentNullException(StringResolver.Resolve(-1069171955), StringResolver.Resolve(-1069186044));
        }
        if (parent == null)
        {
            throw new ArgumentNullException(StringResolver.Resolve(-1069171942), StringResolver.Resolve(-1069181779));
        }
        if (stylesheet == null)
        {
            throw new ArgumentNullException(StringResolver.Resolve(-1069171945), StringResolver.Resolve(-1069181854));
        }

        // The check and the add share one lock, so two threads exporting into the same document
        // cannot both create a container.
        lock (syncRoot)
        {
            Guid key = ((NodeWrapper)parent).As().GetId();
            bool flag2 = !states.ContainsKey(key);
            if (flag2)
            {
                // The container goes under the element from the document's GetStyleFactory, not
                // under parent itself.
                FragmentElement container = CreateCommentsContainer(node.Document, (Element3)((NodeWrapper)parent).As().GetStyleFactory(), stylesheet);
                states.Add(key, new CommentIdState(container));
            }
        }

        ZenbeMex.NodeType nodeType = node.NodeType;
        switch (nodeType)
        {
            case ZenbeMex.NodeType.Comment:
                ExportComment((ZenbeMex.Comment)node, (Element3)parent, (CssStylesheet)stylesheet);
                break;
            case ZenbeMex.NodeType.CommentRangeStart:
                ExportCommentRangeStart((ZenbeMex.CommentRangeStart)node, (Element3)parent);
                break;
            case ZenbeMex.NodeType.CommentRangeEnd:
                ExportCommentRangeEnd((ZenbeMex.CommentRangeEnd)node, (Element3)parent, (CssStylesheet)stylesheet);
                break;
            default:
                throw new ArgumentException(string.Format(StringResolver.Resolve(-1069171924), node.NodeType, ((object)node).GetType().FullName));
        }
        return node.NextSibling;
    }

    /// <summary>
    /// Puts a button whose form value is a fixed prefix followed by the comment's number into
    /// parent.
    /// </summary>
    private static void ExportCommentRangeStart(ZenbeMex.CommentRangeStart rangeStart, Element3 parent)
    {
        var index = GetCommentIndex(((NodeWrapper)parent).As(), rangeStart.Id);

        parent.PrependElement<ButtonElement2>(new ButtonElement2()).FormValue(StringResolver.Resolve(-1069172156) + index.ToString());
    }

    /// <summary>
    /// Puts a text element into parent and styles it with a declaration that uses the same prefix
    /// and number as the range start's button.
    /// </summary>
    private static void ExportCommentRangeEnd(ZenbeMex.CommentRangeEnd rangeEnd, Element3 parent, CssStylesheet stylesheet)
    {
        var index = GetCommentIndex(((NodeWrapper)parent).As(), rangeEnd.Id);

        DeclarationCollection declarations = StyleEntries.GetOrCreateEntries(parent.PrependElement<TextElement2>(new TextElement2()), null, stylesheet);
        declarations.Add(new CssDeclaration2(StringResolver.Resolve(-1069172139), StringResolver.Resolve(-1069172156) + index.ToString()));
    }

    /// <summary>
    /// Puts a numbered reference button into parent, then creates a fragment for the comment body
    /// inside the shared container. The fragment gets its author, date, initials, done flag and
    /// ancestor link as declarations, then its converted child nodes, and finally a back-link
    /// button.
    /// </summary>
    private static void ExportComment(ZenbeMex.Comment comment, Element3 parent, CssStylesheet stylesheet)
    {
        ushort index = GetCommentIndex(((NodeWrapper)parent).As(), comment.Id);

        // The same label text goes into the reference button here and into the back-link button at
        // the end.
        string text = StringResolver.Resolve(-1069172097) + index.ToString() + StringResolver.Resolve(-1069113958);
        ButtonElement2 element = parent.PrependElement<ButtonElement2>(new ButtonElement2());
        element.Label(StringResolver.Resolve(-1069172106) + index.ToString());

        var textElement = element.PrependElement<TextElement2>(new TextElement2(text));
        var classes = textElement.GetAttributes().GetClassSet();
        classes.SetValue(StringResolver.Resolve(-1069172223));
        // The fragment's id uses a prefix plus the comment's number, and the ancestor declaration
        // below builds its value the same way.
        FragmentElement container = GetCommentsContainer(((NodeWrapper)parent).As()).As<FragmentElement>().PrependElement<FragmentElement>(new FragmentElement());
        container.GetAttributes().SetId(StringResolver.Resolve(-1069172182) + index.ToString());
        DeclarationCollection declarations = StyleEntries.GetOrCreateEntries(container, (DeclarationCollection)null, stylesheet);
        // Each value is wrapped on both sides by the same resolved string.
        declarations.Add(new CssDeclaration2(StringResolver.Resolve(-1069172186), StringResolver.Resolve(-1069081214) + comment.Author + StringResolver.Resolve(-1069081214)));
        declarations.Add(new CssDeclaration2(StringResolver.Resolve(-1069171251), StringResolver.Resolve(-1069081214) + comment.DateTime.ToString(StringResolver.Resolve(-1069171222)) + StringResolver.Resolve(-1069081214)));
        declarations.Add(new CssDeclaration2(StringResolver.Resolve(-1069171216), StringResolver.Resolve(-1069081214) + comment.Initial + StringResolver.Resolve(-1069081214)));
        bool done = comment.Done;
        if (done)
        {
            declarations.Add(new CssDeclaration2(StringResolver.Resolve(-1069171298), StringResolver.Resolve(-1069096594)));
        }
        // A reply's ancestor gets its number through GetCommentIndex, so the link works even if
        // the ancestor has not been exported yet: that id is simply numbered now.
        bool flag = comment.Ancestor != null;
        if (flag)
        {
            ushort index2 = GetCommentIndex(((NodeWrapper)parent).As(), comment.Ancestor.Id);
            declarations.Add(new CssDeclaration2(StringResolver.Resolve(-1069171289), StringResolver.Resolve(-1069172182) + index2.ToString()));
        }
        NodeCollectionProcessor.ProcessNodes(((ZenbeMex.CompositeNode)comment).ChildNodes, (Element3)container, (CssStylesheet)stylesheet);
        // The back link goes inside the last element produced by converting the comment's
        // children.
        ButtonElement2 backLink = ((Element3)container).LastChild().As<Element3>().AppendElement<ButtonElement2>(new ButtonElement2());
        backLink.Label(StringResolver.Resolve(-1069171389) + index.ToString());

        textElement = backLink.PrependElement<TextElement2>(new TextElement2(text));
        classes = textElement.GetAttributes().GetClassSet();
        classes.SetValue(StringResolver.Resolve(-1069172223));
    }


    /// <summary>
    /// An empty author means no filtering.
    /// </summary>
    internal static List<ZenbeMex.Comment> GetComments(ZenbeMex.Document doc)
    {
        return  GetComments(doc, string.Empty);
    }

    internal static List<ZenbeMex.Comment> GetComments(ZenbeMex.Document doc, string author)
    {
        var collection = ((ZenbeMex.CompositeNode)doc).GetChildNodes(ZenbeMex.NodeType.Comment, true);
        return FilterComments(collection, author);
    }

    internal static List<ZenbeMex.Comment> GetComments(ZenbeMex.Section section)
    {
        return GetComments(section, string.Empty);
    }

    internal static List<ZenbeMex.Comment> GetComments(ZenbeMex.Section section, string author)
    {
        var collection = ((ZenbeMex.CompositeNode)section).GetChildNodes(ZenbeMex.NodeType.Comment, true);
        return FilterComments(collection, author);
    }

    /// <summary>
    /// A null or empty collection yields a new empty list. A null or empty author keeps every
    /// comment; any other author keeps only comments whose Author equals it exactly, by
    /// case-sensitive ordinal comparison.
    /// </summary>
    private static List<ZenbeMex.Comment> FilterComments(ZenbeMex.NodeCollection collection, string author)
    {
        if (collection == null || collection.Count <= 0)
        {
            return new List<ZenbeMex.Comment>();
        }

        List<ZenbeMex.Comment> comments = new List<ZenbeMex.Comment>(collection.Count);

        foreach (ZenbeMex.Comment comment in collection)
        {
            if (string.IsNullOrEmpty(author) || comment.Author == author)
            {
                comments.Add(comment);
            }
        }
        return comments;
    }

    /// <summary>
    /// Clears the collection returned for every Comment node under the document.
    /// </summary>
    internal static void RemoveAllComments(ZenbeMex.Document doc)
    {
        var collection = ((ZenbeMex.CompositeNode)doc).GetChildNodes(ZenbeMex.NodeType.Comment, true);
        collection.Clear();
    }

    internal static void RemoveCommentsByAuthor(ZenbeMex.Document doc, string author)
    {
        var collection = ((ZenbeMex.CompositeNode)doc).GetChildNodes(ZenbeMex.NodeType.Comment, true);

        // Walking backwards means a removal at i never moves the items still to be visited, all of
        // which sit at lower indexes. Unlike FilterComments, an empty or null author here removes
        // only comments whose Author equals that value.
        for (int i = collection.Count - 1; i >= 0; --i)
        { 
            var comment = (ZenbeMex.Comment)collection[i];
            if (comment.Author == author)
            {
                comment.Remove();
            }
        }
    }

    /// <summary>
    /// Same as the document overload, limited to nodes under the section.
    /// </summary>
    internal static void RemoveAllComments(ZenbeMex.Section section)
    {
        var collection = ((ZenbeMex.CompositeNode)section).GetChildNodes(ZenbeMex.NodeType.Comment, true);
        collection.Clear();
    }

    internal static void RemoveCommentsByAuthor(ZenbeMex.Section section, string author)
    {
        var collection = ((ZenbeMex.CompositeNode)section).GetChildNodes(ZenbeMex.NodeType.Comment, true);

        for (int i = collection.Count - 1; i >= 0; --i)
        {
            var comment = (ZenbeMex.Comment)collection[i];
            if (comment.Author == author)
            {
                comment.Remove();
            }
        }
    }

    private sealed partial class CommentIdState
    {
        /// <summary>
        /// Maps a comment id to the number given to it.
        /// </summary>
        private readonly Dictionary<int, ushort> indices;
        /// <summary>
        /// The last number handed out; 0 means none has been given yet.
        /// </summary>
        private ushort lastIndex;

        /// <summary>
        /// Holds the comments container that GetCommentsContainer returns for this document.
        /// </summary>
        internal CommentIdState(Element3 element)
        {
            indices = new Dictionary<int, ushort>();
            lastIndex = (ushort)0;
            container = element;
        }
    }
}
