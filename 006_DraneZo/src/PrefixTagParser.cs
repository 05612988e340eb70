/*
 * Handles commands that begin with a registered prefix, of which there is one. Parse strips the
 * prefix, splits braced arguments and parses them in a nested, locked and invisible scope. For
 * that prefix, when content was captured, it draws a horizontal rule under the captured items,
 * wraps the page into a layout box and adds the result to the source. It then parses the remaining
 * text. Initialize registers the parser under each prefix.
 */
using System.Collections.Generic;
using System.Linq;

internal sealed class PrefixTagParser : LocalizedParser
{
    private static readonly string[] Prefixes = new string[] { StringDecoder2.GetString(1579458865) };

    private static string GetPrefix(string source)
    {
        foreach (string prefix in Prefixes)
        {
            if (source.StartsWith(prefix))
            {
                return prefix;
            }
        }
        return null;
    }

    public override bool CanParse(string source)
    {
        return PrefixTagParser.GetPrefix(source) != null;
    }

    public override ParseResult Parse(string source)
    {
        string prefix = PrefixTagParser.GetPrefix(source);
        // Requires a source accepted by CanParse; otherwise prefix is null and reading its Length
        // throws NullReferenceException.
        string remainder = source.Substring(prefix.Length);
        List<string> arguments = this.Source.SplitArguments(ref remainder, LayoutUtils.DelimiterPair.Braces);
        bool noArguments = arguments.Count == 0;
        if (noArguments)
        {
            // At least one braced argument is required, and the exception message begins with the
            // prefix.
            throw new ParseException3(prefix + StringDecoder2.GetString(1579451241));
        }
        ContentFlags contentFlags = new ContentFlags();
        contentFlags.SetIsLocked(true);
        contentFlags.SetIsVisible(false);
        this.Context.CopyTransform(contentFlags);
        int level = this.Context.ContextLevel;
        // The level is raised for the nested parse and afterwards lowered by one from whatever
        // value it then holds.
        this.Context.ContextLevel = level + 1;
        this.Context.BeginScope();
        this.Context.SetCapturing(true);
        this.Source.SetInsideCommand(true);
        this.Source.ParseArguments(arguments);
        this.Context.SetCapturing(false);
        LayoutGroup page = this.Context.Page;
        level = this.Context.ContextLevel;
        this.Context.ContextLevel = level - 1;

        if (prefix == StringDecoder2.GetString(1579458865) && !page.IsEmpty())
        {
            // The rule sits 1.5 units below the lowest logical edge of the captured items.
            float lineY = LayoutUtils.GetBoundary(page.GetItems(), LayoutUtils.BoundaryKind.DownLogical) + 1.5f;
            float left;
            BoxLayout box = page.GetItems()[0] as BoxLayout;
            if (box != null)
            {
                left = box.ComputeInnerX();
            }
            else
            {
                left = LayoutUtils.GetBoundary(page.GetItems(), LayoutUtils.BoundaryKind.LeftLogical);
            }
            float width;
            // When the last item is a BoxLayout, the width runs from left to its outer x, so left
            // 10 and outer 110 give a 100-wide line. Otherwise the horizontal extent of all items
            // is used.
            box = page.GetItems()[page.GetItems().Count - 1] as BoxLayout;
            if (box != null)
            {
                width = box.ComputeOuterX() - left;
            }
            else
            {
                width = LayoutUtils.GetHorizontalExtent(page.GetItems());
            }
            PolylineShape line = SharedState.GetInstance().GetProvider().CreatePolyline(this.Context.Brush, new float[] { left, lineY, left + width, lineY });
            // The line joins the page before the page items are copied into the layout box, so the
            // box includes it.
            page.AddItem(ShapeOps.CombineWithOperator(this.Context.Brush, new ParseResult[] { line }));

            List<ParseResult> items = new List<ParseResult>();
            LayoutBox layoutBox = SharedState.GetInstance().GetProvider().CreateLayoutBox(page.GetItems().ToArray());
            items.Add(layoutBox);
            ParseResult result = null;
            // items holds exactly one layout box here, so this branch always runs, though the
            // filters below can still empty it.
            if (items.Count != 0)
            {
                if (!this.Source.IsAlignmentSuppressed())
                {
                    this.Context.AlignObjects(items);
                }
                LayoutUtils.RemoveItemsOfType(items, typeof(NullSegment));
                LayoutUtils.RemoveItemsOfType(items, typeof(Node9));
                if (items.Count > 0)
                {
                    if (!this.Context.IsCollapsed && !this.Context.IsHidden)
                    {
                        result = SharedState.GetInstance().GetProvider().CreateLayoutBox(items.ToArray());
                    }
                    else
                    {
                        // Collapsed or hidden contexts queue a group in PendingObjects instead,
                        // which leaves result null when it reaches AddItem.
                        ParseResult group = ShapeOps.MakeGroup(this.Context, items.ToArray());
                        this.Context.PendingObjects.Add(group);
                    }
                }
            }
            this.Source.AddItem(result);
        }

        this.Source.SetInsideCommand(false);
        this.ParseRest(remainder);
        // Every path returns null or throws; output reaches the caller through Source.AddItem.
        return null;
    }

    internal override void Initialize(Dictionary<string, LocalizedParser> parsers)
    {
        foreach (string prefix in Prefixes)
        {
            // Dictionary.Add throws ArgumentException if the same prefix is already registered.
            parsers.Add(prefix, this);
        }
    }
}
