/*
 * Turns an image opener "![" into a delimiter during scanning, then, when a closing bracket is
 * resolved, folds the opener's node and every child after it into one image node. IsValidText and
 * FilterCharacters run first and record an active opener on the tree path. ResolveBridge then
 * searches that path for it, reads an optional bracketed label, destination and attribute, and
 * rewrites both the child list and the delimiter path. Any rejection rewinds the reader to where
 * resolution began. The file also holds a resolver wrapper that retags one reference, a cluster
 * distance built on a projected value, and a looked-up resource key.
 */
using System;
using System.Collections.Generic;

#region Markdown
sealed class ImageLinkParser : InlineParser, IInlineHandler, IComBridge
{
    public ParseResult ResolveBridge(IOutlineTree tree)
    {
        ImageLinkParser.OpenerFinder finder = new ImageLinkParser.OpenerFinder();
        CharReader reader = tree.GetImageSource();
        OwnerRef owner = reader.GetOwner();
        int start = reader.GetPosition();
        // This span is read before any check, so every later Reject has to rewind to start to undo
        // it.
        CharSpan2 text = TextScanner2.ReadSpan(reader);
        finder.Opener = tree.GetPath().Last;
        // Walks back from the newest delimiter to the nearest one whose opener character is '['. A
        // plain link opener found first stops the search and is then rejected by the length and
        // text test below.
        while (finder.Opener != null)
        {
            if (NodeHelper.GetOpenerChar(finder.Opener.Value) == '[')
            {
                break;
            }

            finder.Opener = finder.Opener.Previous;
        }

        if (finder.Opener == null)
        {
            return Reject(reader, start);
        }

        // Only a two-character "![" opener can become an image. Example: a nearest opener of "["
        // has length 1 and is rejected.
        if (finder.Opener.Value.GetLength() != 2 ||
            finder.Opener.Value.GetText()[0] != '!' || finder.Opener.Value.GetText()[1] != '[')
        {
            return Reject(reader, start);
        }

        // The opener is made the tree root before the active check; the success path clears it at
        // the end.
        tree.SetRoot(finder.Opener.Value);

        if ((finder.Opener.Value.GetFlags() & ElementFlags.Active) != ElementFlags.Active)
        {
            return Reject(reader, start);
        }

        CharSpan2 label = CharSpan2.CreateEmpty();
        CharSpan2 destination = CharSpan2.CreateEmpty();
        CharSpan2 attribute = CharSpan2.CreateEmpty();
        // The bracketed suffix is optional. When present, it needs a label, a destination and then
        // a ']', or the whole match is rejected.
        if ('[' == reader.Peek())
        {
            label = TextScanner2.ReadSpan(reader);
            destination = LinkScanner.ScanDestination(reader);

            if (']' != reader.Peek())
            {
                return Reject(reader, start);
            }

            attribute = TextScanner2.ReadSpan(reader);
        }

        NodeContainer destinationNode = null;
        if (!destination.IsEmpty())
        {
            destinationNode = tree.GetFactory().CreateContainer();
            destinationNode.Append(tree.GetFactory().CreateDestination(owner, destination));
        }

        // Emphasis inside the image is resolved before the children after the opener are
        // collected.
        DelimiterProcessor.ProcessEmphasis(tree, finder.Opener.Value);
        // Finds the child node that wraps this exact opener delimiter, matched by reference and
        // not by text.
        int index = tree.GetChildren().FindIndex(new Predicate<OperationBase>(finder.MatchesOpener));
        NodeContainer children = tree.GetFactory().CreateContainer();
        for (int i = index + 1; i <= tree.GetChildren().Count - 1; i++)
        {
            children.Append(NodeHelper.ToTreeNode(tree.GetChildren()[i]));
        }

        ImageNode image = tree.GetFactory().CreateImage(
                                                       tree.GetFactory().CreateText(owner, finder.Opener.Value.GetSpan()),
                                                       tree.GetFactory().CreateText(owner, text),
                                                       !label.IsEmpty() ? tree.GetFactory().CreateText(owner, label) : null,
                                                       destinationNode,
                                                       !attribute.IsEmpty()
                                                           ? tree.GetFactory().CreateText(owner, attribute)
                                                           : null
                                                      );

        // The children that follow the opener become the image's own children.
        TreeNode.ChildView view = image.GetChildView();
        for (int j = index + 1; j <= tree.GetChildren().Count - 1; j++)
        {
            view.Add(NodeHelper.ToTreeNode(tree.GetChildren()[j]));
        }

        if (!tree.Contains(image.GetReference()))
        {
            return Reject(reader, start);
        }

        // Replaces the opener's node and everything after it with the image. Example: children [a,
        // opener, b, c] with index 1 remove three items, leaving [a, image].
        tree.GetChildren().RemoveRange(index, tree.GetChildren().Count - index);
        tree.GetChildren().Add(image);

        LinkedListNode<Delimiter> node = finder.Opener.Next;
        // Next is read again on each pass because every removal unlinks the node, so this clears
        // all delimiters after the opener before the opener itself goes.
        while ((node = finder.Opener.Next) != null)
        {
            tree.GetPath().Remove(node);
        }

        tree.GetPath().Remove(finder.Opener);
        tree.SetRoot(null);

        return ParseResult.Matched;
    }

    /// <summary>
    /// True only when the next two characters are '!' followed by '['.
    /// </summary>
    public override bool IsValidText(IResourceProvider2 provider)
    {
        if ('!' == provider.GetImageSource().Peek())
        {
            return '[' == provider.GetImageSource().Peek(1);
        }

        return false;
    }

    /// <summary>
    /// Registers an active image opener delimiter.
    /// </summary>
    public override ParseResult FilterCharacters(IResourceProvider2 provider)
    {
        // Exactly two characters are consumed, the "![" that IsValidText checked.
        CharSpan2 span = TextScanner2.ReadSpan(provider.GetImageSource(), 2);
        Delimiter item = new Delimiter(provider.GetFontSource(), span, ElementFlags.Active | ElementFlags.Opener);
        provider.SetSource(item);
        return ParseResult.Matched;
    }

    /// <summary>
    /// Rewinds to the entry position so the next parser sees the input untouched.
    /// </summary>
    private ParseResult Reject(CharReader reader, int position)
    {
        reader.Restore(position);
        return ParseResult.NotMatched;
    }

    /// <summary>
    /// Holds the opener so that MatchesOpener can serve as the Predicate for FindIndex.
    /// </summary>
    private sealed class OpenerFinder
    {
        public LinkedListNode<Delimiter> Opener;

        internal bool MatchesOpener(OperationBase item)
        {
            DelimiterNode node = item as DelimiterNode;
            if (node == null)
            {
                return false;
            }

            return ReferenceEquals(node.GetDelimiter(), Opener.Value);
        }
    }
}
#endregion

/// <summary>
/// Initialize must run before Resolve, because it fills both cached fields. A base result flagged
/// Text whose reference equals the prefix, compared ordinally, is reissued as a span-beginning tag
/// with the same kind and the inner handler. Any other result passes through unchanged.
/// </summary>
sealed class PrefixResolver : WrapperBase2<ResolverContext>
{
    private ValueResolver resolver;
    private string prefix;

    protected override void Initialize(PageContext2 items)
    {
        resolver = ValueResolver.Create(Inner.GetResolverSource());
        prefix = Inner.GetOptions().GetPrefix();
    }

    protected override ValueBinding2 Resolve(PageContext2 item)
    {
        ValueBinding2 cr = resolver.Resolve(item);
        if (cr.Flags == CellFlags.Text)
        {
            if (string.Equals(item.reference, prefix, StringComparison.Ordinal))
            {
                Value2 kind = cr.Kind;
                return new ValueBinding2(CellFlags.SpanBeginningTag, kind, (Handler2)Inner);
            }
        }

        return cr;
    }
}

/// <summary>
/// Maps each cluster to one T0 with the supplied function, then measures those two values with the
/// wrapped metric.
/// </summary>
sealed class WeightedDistance<T0> : IDistanceMetric2<T0>
{
    private readonly Func<Cluster<T0>, T0> valueFunction;

    private readonly IDistanceMetric<T0> operations;

    public WeightedDistance(IDistanceMetric<T0> operations, Func<Cluster<T0>, T0> getAbsolutValueFunction)
    {
        this.operations = operations;
        valueFunction = getAbsolutValueFunction;
    }

    public IDistanceMetric<T0> GetGraph()
    {
        return operations;
    }

    public double Distance(Cluster<T0> a, Cluster<T0> b)
    {
        IDistanceMetric<T0> metric = GetGraph();
        double v = metric.GetDistance(valueFunction(a), valueFunction(b));
        return v;
    }
}

sealed class ResourceKeys
{
    /// <summary>
    /// Looked up once, when the type is first initialized.
    /// </summary>
    public static string DefaultKey = StringTable5.Lookup(-844659832);
}
