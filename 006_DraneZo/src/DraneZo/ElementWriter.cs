using DraneZo;
using DraneZo.Security;
using System;
using System.Resources;

namespace DraneZo;

/// <summary>
/// Visitor that turns a tree of fragments into items on an IElementList, using the converter for
/// each item it adds; sections and table rows start a fresh output list.
/// </summary>
internal sealed class ElementWriter : IVisitor2
{
    private readonly IElementVisitor4 converter;

    /// <summary>
    /// May be null until VisitSection or VisitTableRow assigns a new list, so the Visit methods
    /// that add items need either a list from the constructor or an earlier section or row.
    /// </summary>
    private IElementList output;

    public ElementWriter(IElementVisitor4 converter, IElementList output = null)
    {
        this.converter = converter;
        this.output = output;
    }

    /// <summary>
    /// Returns null when the current output is not a DrawingShape.
    /// </summary>
    public DrawingShape OutputList()
    {
        return output as DrawingShape;
    }

    public void VisitImage(ImageDrawing2 image)
    {
        output.AddItem(converter.ConvertTextSpan(image));
    }

    public void VisitLink(SubPathItem link)
    {
        output.AddItem(converter.ConvertFormattedSpan(link));
    }

    public void VisitBreak(BinaryNode3 node)
    {
        output.AddItem(converter.CreateEmptyBlock());
    }

    public void VisitTable(FragmentCollection table)
    {
        output.AddItem(converter.CreateParagraph(table));
    }

    public void VisitParagraph(TreeNode13 paragraph)
    {
        // Each child is sent back through this visitor, so its items land in whatever output is
        // current.
        foreach (Fragment item in paragraph.GetChildren())
        {
            item.Accept(this);
        }
    }

    public void VisitSection(ScopeBuilder section)
    {
        // Replaces any earlier output, so items from before this section are no longer reachable
        // through OutputList.
        output = converter.CreateShapeRect(section);
        foreach (TextFragmentBase item in section.GetItems())
        {
            FileNode node = converter.ConvertNode(item);
            // Leading items are marked None; deferred items are appended last and marked
            // AfterLineStart, so the order in the list is leading items, then body, then deferred
            // items.
            node.Kind(FileNode.FileKind.None);
            output.AddItem(node);
        }
        if (section.IsValid())
        {
            // A valid section writes its result path and boundary fragments instead of visiting
            // its scopes.
            WriteBoundaryFragments(section, output);
        }
        else
        {
            VisitScopes(section);
        }
        foreach (TextFragmentBase item2 in section.GetDeferred())
        {
            FileNode node2 = converter.ConvertNode(item2);
            node2.Kind(FileNode.FileKind.AfterLineStart);
            output.AddItem(node2);
        }
    }

    public void VisitTableRow(ImageElement row)
    {
        output = converter.CreateShapeRect(row);
        foreach (TextFragmentBase item in row.AsReadOnly())
        {
            output.AddItem(converter.ConvertNode(item));
        }
    }

    private void VisitScopes(ScopeBuilder section)
    {
        foreach (TreeNode13 item in section.GetScopes())
        {
            item.Accept(this);
        }
    }

    private void WriteBoundaryFragments(ScopeBuilder section, IElementList list)
    {
        // The styled run for the result path goes in first, before any fragment nodes are removed
        // or added.
        list.AddItem(converter.CreateStyledRun(section.GetResult()));
        foreach (TreeNode13 item in section.GetScopes())
        {
            foreach (Fragment item2 in item.GetChildren())
            {
                // Children that are not TextFragmentBase carry no region and are skipped.
                TextFragmentBase fragment = item2 as TextFragmentBase;
                if (fragment == null)
                {
                    continue;
                }
                TextFragmentBase.ContentRegion region = GetRegion(section.GetResult(), fragment);
                FileNode node = converter.ConvertNode(fragment);
                // StartOfString removes the converted node and EndOfString appends it; any other
                // region leaves the list unchanged.
                if (region == TextFragmentBase.ContentRegion.StartOfString)
                {
                    list.RemoveItem(node);
                }
                else if (region == TextFragmentBase.ContentRegion.EndOfString)
                {
                    list.AddItem(node);
                }
            }
        }
    }

    private static TextFragmentBase.ContentRegion GetRegion(TextPath path, TextFragmentBase fragment)
    {
        // A fragment owned by Both is placed by comparing the horizontal distance from its
        // lower-left X to the path's two bounding corners.
        if (fragment.GetOwner() == TextFragmentBase.ContentRegion.Both)
        {
            Point ptUL;
            Point ptLR;
            GeometryHelper.GetBoundingCorners(path.GetPoints(), out ptUL, out ptLR);
            // Example: with corner X values 0 and 100, LLX 80 gives distances 80 and 20, so
            // StartOfString; LLX 50 gives a tie and falls through to EndOfString.
            if (Math.Abs(fragment.GetBounds().LLX - ptUL.X) > Math.Abs(fragment.GetBounds().LLX - ptLR.X))
            {
                return TextFragmentBase.ContentRegion.StartOfString;
            }
            return TextFragmentBase.ContentRegion.EndOfString;
        }
        return fragment.GetOwner();
    }
}
internal abstract class KeyedCache<T0, T1> where T0 : struct, IEquatable<T0> where T1 : CachedResult<T0>
{
    private readonly LruCache<T0, T1> cache;

    protected KeyedCache(int capacity)
    {
        cache = new LruCache<T0, T1>(capacity);
    }

    protected abstract T1 CreateValue(T0 key);

    /// <summary>
    /// On a miss the value is built with CreateValue and stored before it is returned, so later
    /// calls with an equal key get it from the cache.
    /// </summary>
    public T1 Get(T0 key)
    {
        if (!cache.TryGet(key, out var value))
        {
            value = CreateValue(key);
            cache.Put(key, value);
        }
        return value;
    }
}
internal static class HashCombiner
{
    public static int CombineHash(int hash, int value)
    {
        // Addition binds tighter than XOR, so this is (hash * 33) ^ value, wrapping on overflow in
        // an unchecked context; for example, hash 1 and value 2 give 33 ^ 2 = 35.
        return (hash << 5) + hash ^ value;
    }

    public static int CombineHash(int hash, object value)
    {
        return CombineHash(hash, GetHashCodeOrZero(value));
    }

    /// <summary>
    /// A null value adds 0, so a null and a value whose hash is 0 combine the same way.
    /// </summary>
    private static int GetHashCodeOrZero(object value)
    {
        if (value != null)
        {
            return value.GetHashCode();
        }
        return 0;
    }
}
internal sealed class FilterSelector
{
    private readonly int length;

    private readonly AsnElement filter;

    public FilterSelector(AsnElement element)
    {
        length = element.ReadLongTagNumber();
        // Tag byte 1 wraps the element; 0 and 2 give a Null-tagged element with one content byte;
        // any other tag byte leaves filter null, so GetFilter can return null.
        switch (element.GetTagByte())
        {
            case 1:
                filter = new NodeWrapper5(element);
                break;
            case 0:
            case 2:
                filter = new AsnElement(Asn1Tag.Null, new byte[1]);
                break;
        }
    }

    public int GetLength()
    {
        return length;
    }

    public AsnElement GetFilter()
    {
        return filter;
    }
}
