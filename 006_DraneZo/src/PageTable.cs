/*
 * Several independent helpers for reading and exporting documents. PageTable reads a grid of
 * 16-bit cell values in one pass and then builds a row object per row. LanguageSettings turns
 * language sprms into culture names. PositionCommandHandler parses a positioned command with
 * coordinates and an opcode block. ShapeGroupMerger collapses runs of identical, horizontally
 * adjacent single-image groups into one stretched group. CursorList<T> is a clamped window over a
 * list. OpenXmlExporter writes each section's paragraphs, tables and section breaks into a
 * package, one section behind the visitor.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Globalization;
using System.IO;
using System.Security.Cryptography;

/// <summary>
/// Table record built with a declared row and column count; ReadRows fills the row list from input
/// and checks the count it reads against the declared one.
/// </summary>
internal sealed class PageTable : RecordBase2
{
    private int rowCount;

    private int columnCount;

    /// <summary>
    /// Set when the row count read from input differs from the declared count; nothing in this
    /// class clears it again.
    /// </summary>
    private bool isMismatched;

    /// <summary>
    /// Filled only by ReadRows; stays empty when a count mismatch returns early in lenient mode.
    /// </summary>
    private List<CellRow> rows = new List<CellRow>();

    internal PageTable(long offset, int rowCount, int columnCount)
        : base(offset)
    {
        this.rowCount = rowCount;
        this.columnCount = columnCount;
    }

    /// <summary>
    /// Returns the declared count, not the number of rows read, so after a lenient mismatch it can
    /// exceed what GetRow can reach.
    /// </summary>
    public int GetRowCount()
    {
        return rowCount;
    }

    /// <summary>
    /// Indexes the rows actually read; an index at or past their count throws from the list
    /// indexer.
    /// </summary>
    public CellRow GetRow(int index)
    {
        return rows[index];
    }

    public bool IsMismatched()
    {
        return isMismatched;
    }

    internal override void ReadRows(BinaryInput input)
    {
        input.fanu(ezhz);
        int count = input.faol();
        // The flag is set before the lenient check, so it is visible whether the method returns
        // quietly or throws.
        if (count != rowCount)
        {
            isMismatched = true;
            if (ErrorContext.cbjf().cbjh() == ErrorContext.hyl.Lenient)
            {
                return;
            }
            throw ExceptionFactory2.CreateTypedException(typeof(ParseException6), ErrorInfo3.Create(ErrorMessages.cojz, new object[] { count, rowCount }));
        }
        // The whole grid is read first, row by row: with 3 rows and 2 columns, six values come in
        // the order r0c0, r0c1, r1c0, r1c1, r2c0, r2c1. Any use of input by the CellRow
        // constructors therefore starts after the complete grid.
        List<List<ushort>> cellValues = new List<List<ushort>>();
        for (int rowIndex = 0; rowIndex < count; rowIndex++)
        {
            List<ushort> rowValues = new List<ushort>();
            for (int columnIndex = 0; columnIndex < columnCount; columnIndex++)
            {
                ushort value = input.faol();
                rowValues.Add(value);
            }
            cellValues.Add(rowValues);
        }
        for (int rowIndex = 0; rowIndex < count; rowIndex++)
        {
            rows.Add(new CellRow(ezhz, columnCount, cellValues[rowIndex], input));
        }
    }
}

/// <summary>
/// Holds three culture names for Latin, East Asian and bidirectional text. They can be set directly
/// or through ApplySprm, and are exposed as name/value pairs.
/// </summary>
internal sealed class LanguageSettings : IHasPendingChanges, IStyleCatalog
{
    private string latinLanguage;

    private string eastAsiaLanguage;

    private string bidiLanguage;

    /// <summary>
    /// Only ApplySprm sets this, on the first recognized code; the plain setters leave it alone and
    /// nothing resets it.
    /// </summary>
    private bool hasPendingChanges;

    public string LatinLanguage()
    {
        return latinLanguage;
    }

    public void SetLatinLanguage(string value)
    {
        latinLanguage = value;
    }

    public string EastAsiaLanguage()
    {
        return eastAsiaLanguage;
    }

    public void SetEastAsiaLanguage(string value)
    {
        eastAsiaLanguage = value;
    }

    public string BidiLanguage()
    {
        return bidiLanguage;
    }

    public void SetBidiLanguage(string value)
    {
        bidiLanguage = value;
    }

    /// <summary>
    /// Returns the culture's name, or a fixed string-table default when CultureInfo rejects the id.
    /// Negative ids, which arise when the 16-bit operand is above 0x7FFF and sign-extends, also
    /// take the default.
    /// </summary>
    private static string GetCultureName(int languageId)
    {
        string name = StringTable5.Lookup(-844749351);
        try
        {
            CultureInfo cultureInfo = new CultureInfo(languageId);
            name = cultureInfo.ToString();
        }
        catch (Exception)
        {
        }
        return name;
    }

    /// <summary>
    /// Reads the first two operand bytes as a 16-bit language id and stores its culture name in the
    /// slot the code selects. Each older "_80" code and its newer counterpart write the same slot.
    /// Returns false and changes nothing for any other code.
    /// </summary>
    internal bool ApplySprm(BlockItem item)
    {
        bool applied = true;
        SprmCode code = (SprmCode)item.cidc().ezvn();
        switch (code)
        {
        case SprmCode.sprmCRgLid0_80:
        case SprmCode.sprmCRgLid0:
            latinLanguage = GetCultureName(BitConverter.ToInt16(item.cide(), 0));
            break;
        case SprmCode.sprmCRgLid1_80:
        case SprmCode.sprmCRgLid1:
            eastAsiaLanguage = GetCultureName(BitConverter.ToInt16(item.cide(), 0));
            break;
        // The bidirectional code is matched here; every other code ends as not applied.
        default:
            if (code != SprmCode.sprmCLidBi)
            {
                applied = false;
                break;
            }
            bidiLanguage = GetCultureName(BitConverter.ToInt16(item.cide(), 0));
            break;
        }
        if (applied && !hasPendingChanges)
        {
            hasPendingChanges = true;
        }
        return applied;
    }

    public bool HasPendingChanges()
    {
        return hasPendingChanges;
    }

    /// <summary>
    /// Always three pairs, in the order Latin, East Asian, bidirectional; a value is null until it
    /// has been set.
    /// </summary>
    public NameValuePair2[] GetSheets()
    {
        List<NameValuePair2> sheets = new List<NameValuePair2>();
        sheets.Add(new NameValuePair2(StringTable5.Lookup(-844727135), latinLanguage));
        sheets.Add(new NameValuePair2(StringTable5.Lookup(-844726804), eastAsiaLanguage));
        sheets.Add(new NameValuePair2(StringTable5.Lookup(-844727922), bidiLanguage));
        return sheets.ToArray();
    }

    /// <summary>
    /// Always an empty array.
    /// </summary>
    public ChildNode2[] GetRules()
    {
        return new ChildNode2[0];
    }
}

/// <summary>
/// Supplies one fixed name from the string table.
/// </summary>
internal sealed class StyleNameProvider : CompareOptions2
{
    public override string __n47adfeac4d6adc477d076756()
    {
        return StringTable5.Lookup(-843744292);
    }
}

/// <summary>
/// Handles commands that start with a fixed prefix. It expects one parenthesized "x, y" pair and at
/// least one braced opcode group, and uses whatever text is left as the current name.
/// </summary>
internal sealed class PositionCommandHandler : ParserBase2
{
    public override bool CanParse(string command)
    {
        return command.StartsWith(StringTable5.Lookup(-843777145));
    }

    public override CommandResult ParseCore(string command)
    {
        // Drops the first four characters before bracket parsing. The bracket helpers take input
        // by ref, so each one removes what it consumed.
        string input = command.Substring(4);
        List<string> arguments = Source.__na2ac1703ff47798cdf3dcf89(ref input, TextUtils.BracketPair.Parentheses);
        if (arguments.Count != 1)
        {
            throw new ParseException4(StringTable5.Lookup(-843777140));
        }
        // Empty pieces are removed, so "10.5,,20" still gives exactly two parts. Invariant culture
        // makes '.' the decimal mark in every locale, and a malformed number throws
        // FormatException rather than ParseException4.
        string[] parts = arguments[0].Split(',');
        parts = TextUtils.RemoveEmptyStrings(parts);
        if (parts.Length != 2)
        {
            throw new ParseException4(StringTable5.Lookup(-843777140));
        }
        float x = float.Parse(parts[0].Trim(), CultureInfo.InvariantCulture);
        float y = float.Parse(parts[1].Trim(), CultureInfo.InvariantCulture);
        // The opcode block is parsed from what is left after the coordinates, so the parentheses
        // must come before the braces.
        List<string> opCodes = Source.__na2ac1703ff47798cdf3dcf89(ref input, TextUtils.BracketPair.Braces);
        if (opCodes.Count == 0)
        {
            throw new ParseException4(StringTable5.Lookup(-843777097));
        }
        Resolver.__n3ce0dec5f0a85472ea78cca0(x, y, true);
        Source.__n0dabf2e0f261946bc13f5eae(opCodes);
        IDocumentView view = Resolver;
        view.__n3eecd9bb2197f7b74a6cffbf(view.__nf1998012056cbab2a0d9be45() - 1);
        // What remains after both bracket groups are consumed, trimmed before its suffix, becomes
        // the name; the method always returns null.
        SetCurrentName(TextUtils.TrimBeforeSuffix(input));
        return null;
    }

    internal override void Load(Dictionary<string, ParserBase2> handlers)
    {
        // Registers under the same prefix that CanParse checks; Dictionary.Add throws if that key
        // is already registered.
        handlers.Add(StringTable5.Lookup(-843777145), this);
    }
}

/// <summary>
/// Abstract style node that wraps a property list; subclasses supply the kind, the default flag and
/// how a copy with other properties is built.
/// </summary>
internal abstract class ParagraphStyleBase : Expression4, IStyleNode
{
    private readonly NodeList<PropertyValue2> properties;

    public abstract xeh GetStyleKind();

    public abstract bool IsDefaultStyle();

    protected abstract void ApplyFlag(bool value);

    protected abstract ParagraphStyleBase CreateWithProperties(NodeList<PropertyValue2> properties);

    protected ParagraphStyleBase(NodeList<PropertyValue2> properties)
        : base(NodeKind2.Program)
    {
        this.properties = properties;
    }

    public NodeList<PropertyValue2> GetPropertyBag()
    {
        return properties;
    }

    /// <summary>
    /// Kept in slot 1 of the base storage; the getter casts whatever that slot holds.
    /// </summary>
    public List<mjn> TabStops
    {
        get
        {
            return (List<mjn>)bwfm(1);
        }
        set
        {
            bwfn(1, value);
        }
    }

    /// <summary>
    /// Kept in slot 2 of the same storage as the tab stops.
    /// </summary>
    public List<dml> Borders
    {
        get
        {
            return (List<dml>)bwfm(2);
        }
        set
        {
            bwfn(2, value);
        }
    }

    internal sealed override Expression4 ResolveStyle(ref NodeSequence.NodeEnumerator enumerator)
    {
        return enumerator.TakeFromList<PropertyValue2>(GetPropertyBag());
    }

    protected internal sealed override object Accept(IVisitor2 visitor)
    {
        return visitor.__nfca5a72af78ce236c9bcd30c(this);
    }

    /// <summary>
    /// Returns this unchanged when properties.ajpp(current bag) is true, and otherwise a new
    /// instance from CreateWithProperties. Callers must use the returned object instead of
    /// expecting this one to change.
    /// </summary>
    public ParagraphStyleBase WithProperties(NodeList<PropertyValue2> properties)
    {
        if (!properties.ajpp(GetPropertyBag()))
        {
            return CreateWithProperties(properties);
        }
        return this;
    }
}

internal sealed partial class KindRegistry : ChainBase, IColorScheme, ConfigItemBase, IDescribable, ICatalogSerializable, IComparableRange
{
    public sealed partial class ValueKind : XmlElementRule
    {
        /// <summary>
        /// Four shared instances, each built from a string-table entry. The fields are public
        /// static and not readonly, so they can be reassigned.
        /// </summary>
        public static KindRegistry.ValueKind FirstKind = new KindRegistry.ValueKind(StringTable5.Lookup(-844219110));

        public static KindRegistry.ValueKind SecondKind = new KindRegistry.ValueKind(StringTable5.Lookup(-844215958));

        public static KindRegistry.ValueKind ThirdKind = new KindRegistry.ValueKind(StringTable5.Lookup(-844215943));

        public static KindRegistry.ValueKind FourthKind = new KindRegistry.ValueKind(StringTable5.Lookup(-844216056));
    }
}

/// <summary>
/// Walks an element tree and, in any group of 2 to 20 children that are all single-image groups
/// showing the same image under matching transforms, folds adjacent ones into the first child group
/// and stretches it horizontally.
/// </summary>
internal sealed class ShapeGroupMerger
{
    public enum MergeResult
    {
        Unchanged,
        Merged
    }

    /// <summary>
    /// The box's child count is read again on every pass because merging can change the tree.
    /// </summary>
    public static void MergeAll(ResizableBox box)
    {
        Stack<TransformMatrix2> transforms = new Stack<TransformMatrix2>();
        int index = 0;
        while (index < box.__n64eb089132e564ee1e3fe61e())
        {
            MergeChildGroups(box[index], transforms);
            index++;
        }
    }

    /// <summary>
    /// Non-containers are ignored. A group child that merges is not descended into. Any other
    /// group's transform is pushed only while its subtree is walked, so the stack always mirrors
    /// the chain of enclosing groups.
    /// </summary>
    private static void MergeChildGroups(Element4 element, Stack<TransformMatrix2> transforms)
    {
        if (!(element is Container3))
        {
            return;
        }
        Container3 container = (Container3)element;
        for (int i = 0; i < container.__n64eb089132e564ee1e3fe61e(); i++)
        {
            Element4 child = container[i];
            if (!(child is GroupElement2))
            {
                continue;
            }
            GroupElement2 group = (GroupElement2)child;
            if (TryMergeGroup(group, transforms) == MergeResult.Merged)
            {
                continue;
            }
            transforms.Push(group.__n62113db0f464700548065f01());
            MergeChildGroups(child, transforms);
            transforms.Pop();
        }
    }

    /// <summary>
    /// Every check below returns Unchanged before anything is modified. Only when all children
    /// qualify does the tree change.
    /// </summary>
    private static MergeResult TryMergeGroup(GroupElement2 group, Stack<TransformMatrix2> transforms)
    {
        if (group.__n64eb089132e564ee1e3fe61e() > 20)
        {
            return MergeResult.Unchanged;
        }
        if (group.__n64eb089132e564ee1e3fe61e() < 2)
        {
            return MergeResult.Unchanged;
        }
        List<GroupElement2> groups = null;
        for (int i = 0; i < group.__n64eb089132e564ee1e3fe61e(); i++)
        {
            Element4 child = group[i];
            if (!(child is GroupElement2))
            {
                return MergeResult.Unchanged;
            }
            GroupElement2 childGroup = (GroupElement2)child;
            if (childGroup.__n62113db0f464700548065f01() == null)
            {
                return MergeResult.Unchanged;
            }
            if (childGroup.__n64eb089132e564ee1e3fe61e() != 1)
            {
                return MergeResult.Unchanged;
            }
            if (!(childGroup[0] is ImageElement5))
            {
                return MergeResult.Unchanged;
            }
            if (groups == null)
            {
                groups = new List<GroupElement2>();
            }
            groups.Add(childGroup);
        }
        if (groups.Count < 2)
        {
            return MergeResult.Unchanged;
        }
        ImageElement5[] images = new ImageElement5[groups.Count];
        for (int i = 0; i < groups.Count; i++)
        {
            images[i] = (ImageElement5)groups[i][0];
        }
        TransformMatrix2 firstTransform = groups[0].__n62113db0f464700548065f01();
        ImageElement5 firstImage = images[0];
        // Every later image is compared with the first: its group transform must pass
        // HasDifferentTransform and its image must pass AreSameImages.
        for (int i = 1; i < images.Length; i++)
        {
            if (HasDifferentTransform(firstTransform, groups[i].__n62113db0f464700548065f01()))
            {
                return MergeResult.Unchanged;
            }
            if (!AreSameImages(firstImage, images[i]))
            {
                return MergeResult.Unchanged;
            }
        }
        float totalScale = 1f;
        // Taken from the first group's transform before the loop rescales it; after the loop it
        // replaces that transform, which is then scaled once by totalScale.
        TransformMatrix2 originalTransform = groups[0].__n62113db0f464700548065f01().ceyp();
        RectangleF firstBounds = GetImageBounds(groups[0].__n62113db0f464700548065f01(), firstImage);
        for (int i = 1; i < images.Length; i++)
        {
            // Recomputed from the first group each step, so it reflects the stretching prepended
            // by earlier steps.
            RectangleF currentBounds = GetImageBounds(groups[0].__n62113db0f464700548065f01(), firstImage);
            RectangleF nextBounds = GetImageBounds(groups[i].__n62113db0f464700548065f01(), images[i]);
            // Adjacent means overlapping, or starting strictly right of the current left edge and
            // less than 0.9 past the current right edge. The loop stops at the first image that is
            // not adjacent, and later groups stay as they are.
            bool adjacent = nextBounds.IntersectsWith(currentBounds) || (nextBounds.Left < currentBounds.Right + 0.9 && nextBounds.Left > currentBounds.Left);
            if (!adjacent)
            {
                break;
            }
            // Worked case: first bounds from 0 to 10 and next bounds from 10 to 20 give width 20 −
            // 0 + 5 = 25, stepScale 25/10 = 2.5 and totalScale 25/10 = 2.5.
            float width = nextBounds.Right - firstBounds.Left + 5f;
            float stepScale = width / currentBounds.Width;
            totalScale = width / firstBounds.Width;
            groups[0].__n62113db0f464700548065f01().ceya(stepScale, 1f, MatrixOrder.Prepend);
            group.__nc6525383ae6ded217a3db291(groups[i]);
        }
        groups[0].__nc363e933b88a7a69dd0ba03f(originalTransform);
        groups[0].__n62113db0f464700548065f01().ceya(totalScale, 1f);
        // Reached once all checks pass, even if the first pair was not adjacent and nothing was
        // folded in, in which case totalScale stays 1.
        return MergeResult.Merged;
    }

    /// <summary>
    /// Prepends a map that scales by 1/width and −1/height and shifts y by 1. An image at the
    /// origin of size 200×100 therefore becomes the unit square, flipped vertically, before the
    /// group transform places it.
    /// </summary>
    private static RectangleF GetImageBounds(TransformMatrix2 transform, ImageElement5 image)
    {
        TransformMatrix2 matrix = transform.ceyp();
        SizeF size = image.GetSize();
        matrix.ceyc(new TransformMatrix2(1f / size.Width, 0f, 0f, -1f / size.Height, 0f, 1f), MatrixOrder.Prepend);
        return matrix.cexz(new RectangleF(image.GetLocation(), image.GetSize()));
    }

    /// <summary>
    /// The cheap null and length checks run before hashing. Equal content alone is not enough,
    /// because location and size must match too.
    /// </summary>
    private static bool AreSameImages(ImageElement5 first, ImageElement5 second)
    {
        if (first.GetBytes() == null)
        {
            return false;
        }
        if (second.GetBytes() == null)
        {
            return false;
        }
        if (first.GetBytes().Length != second.GetBytes().Length)
        {
            return false;
        }
        if (!HaveSameHash(first, second))
        {
            return false;
        }
        if (first.GetLocation() != second.GetLocation())
        {
            return false;
        }
        if (first.GetSize() != second.GetSize())
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Both digests come from the same algorithm and so have equal length, which lets the loop
    /// bound on the first one.
    /// </summary>
    private static bool HaveSameHash(ImageElement5 first, ImageElement5 second)
    {
        HashAlgorithm hashAlgorithm = DigestHelper2.GetDefaultHashAlgorithm();
        byte[] firstHash = hashAlgorithm.ComputeHash(first.GetBytes());
        byte[] secondHash = hashAlgorithm.ComputeHash(second.GetBytes());
        for (int i = 0; i < firstHash.Length; i++)
        {
            if (firstHash[i] != secondHash[i])
            {
                return false;
            }
        }
        return true;
    }

    private static RectangleF TransformBounds(RectangleF bounds, Stack<TransformMatrix2> transforms, TransformMatrix2 extra)
    {
        return CombineTransforms(transforms, extra).cexz(bounds);
    }

    /// <summary>
    /// Starts from the identity matrix. Stack enumeration runs from the most recently pushed
    /// transform to the oldest, then extra is combined last, and null entries are skipped.
    /// </summary>
    private static TransformMatrix2 CombineTransforms(Stack<TransformMatrix2> transforms, TransformMatrix2 extra)
    {
        TransformMatrix2 combined = new TransformMatrix2(1f, 0f, 0f, 1f, 0f, 0f);
        foreach (TransformMatrix2 item in transforms)
        {
            if (item != null)
            {
                combined.ceyc(item);
            }
        }
        if (extra != null)
        {
            combined.ceyc(extra);
        }
        return combined;
    }

    /// <summary>
    /// Any non-zero ceys or ceyt on either matrix counts as different. Otherwise ceyr, ceyu and
    /// ceyw must be exactly equal as floats.
    /// </summary>
    private static bool HasDifferentTransform(TransformMatrix2 first, TransformMatrix2 second)
    {
        if (first.ceys() != 0f)
        {
            return true;
        }
        if (first.ceyt() != 0f)
        {
            return true;
        }
        if (second.ceys() != 0f)
        {
            return true;
        }
        if (second.ceyt() != 0f)
        {
            return true;
        }
        if (first.ceyr() != second.ceyr())
        {
            return true;
        }
        if (first.ceyu() != second.ceyu())
        {
            return true;
        }
        if (first.ceyw() != second.ceyw())
        {
            return true;
        }
        return false;
    }
}

/// <summary>
/// A window starting at position and holding count items over a shared list. Indexes are relative
/// to position, and the setters clamp the window so it never runs past the list's end.
/// </summary>
internal sealed class CursorList<T>
{
    private List<T> items;

    private int count;

    private int position;

    public CursorList(List<T> items)
    {
        if (items == null)
        {
            throw new ArgumentNullException(StringTable5.Lookup(-844396371));
        }
        this.items = items;
        // Runs while count is still 0, so the end is 0 and position becomes 0 before the real
        // count is set.
        SetPosition(0);
        SetCount(items.Count);
    }

    /// <summary>
    /// Relative index: with position 3 and count 4, index 1 returns items[4]; an index outside 0 to
    /// count − 1 throws.
    /// </summary>
    public T GetItemAt(int index)
    {
        if (index < 0 || index >= GetCount())
        {
            throw new ArgumentOutOfRangeException(StringTable5.Lookup(-844396366));
        }
        return items[GetPosition() + index];
    }

    /// <summary>
    /// Moves the start and keeps the end fixed. With position 2 and count 5, Advance(3) gives
    /// position 5 and count 2, and Advance(10) clamps to position 7 and count 0.
    /// </summary>
    public void Advance(int offset)
    {
        SetPosition(GetPosition() + offset);
    }

    /// <summary>
    /// Moves the end back and keeps the start. An end before the start leaves an empty window.
    /// </summary>
    public void Retreat(int offset)
    {
        SeekEnd(GetEnd() - offset);
    }

    /// <summary>
    /// MemberwiseClone copies the fields, so the clone shares the list but moves its window
    /// independently.
    /// </summary>
    public CursorList<T> Clone()
    {
        return (CursorList<T>)MemberwiseClone();
    }

    /// <summary>
    /// Both First and Last throw ArgumentOutOfRangeException on an empty window.
    /// </summary>
    public T First()
    {
        return GetItemAt(0);
    }

    public bool HasItems()
    {
        return GetCount() > 0;
    }

    public T Last()
    {
        return GetItemAt(GetCount() - 1);
    }

    public int GetPosition()
    {
        return position;
    }

    public void SetPosition(int value)
    {
        // The end is captured before position changes, so the count is recalculated to keep that
        // same end.
        int end = GetEnd();
        if (value <= GetEnd())
        {
            position = value;
        }
        else
        {
            position = GetEnd();
        }
        SetCount(end - position);
    }

    public int GetEnd()
    {
        return position + GetCount();
    }

    public void SeekEnd(int end)
    {
        if (end < GetPosition())
        {
            SetCount(0);
            return;
        }
        SetCount(end - position);
    }

    public int GetCount()
    {
        return count;
    }

    /// <summary>
    /// Caps count so that position plus count never exceeds the list size.
    /// </summary>
    public void SetCount(int value)
    {
        if (GetPosition() + value > GetItems().Count)
        {
            count = GetItems().Count - GetPosition();
            return;
        }
        count = value;
    }

    public List<T> GetItems()
    {
        return items;
    }

    /// <summary>
    /// Replaces the list without re-clamping position or count against it.
    /// </summary>
    public void SetItems(List<T> value)
    {
        items = value;
    }
}

/// <summary>
/// Supplies one fixed title from the string table.
/// </summary>
internal sealed class TitleNameProvider : uqd
{
    protected override string GetTitle()
    {
        return StringTable5.Lookup(-844702893);
    }
}

/// <summary>
/// Exports to a package. Initialize must run first. Sections then arrive through Visit, and each
/// section after the first causes the previous one to be written. Render writes the last section
/// and every remaining package part.
/// </summary>
internal sealed class OpenXmlExporter : DocumentRenderer2, IVisitor7
{
    private Document8 document;

    private BuilderContext builderContext;

    private PackageArchive archive;

    private readonly ResourcePack resources;

    private PackageWriter writer;

    private PageLinks currentSection;

    /// <summary>
    /// Number of sections seen; the first one is only recorded, not written.
    /// </summary>
    private int sectionCount;

    private int paragraphEnd;

    /// <summary>
    /// Kept across WriteSection calls, so each call continues from where the previous one stopped,
    /// up to paragraphEnd.
    /// </summary>
    private int paragraphIndex;

    /// <summary>
    /// Fallback paragraph data used when the document's paragraph list is empty; it carries over
    /// between sections.
    /// </summary>
    private Paragraphs2 lastParagraphs;

    private RenderResult result = new RenderResult();

    private Stopwatch stopwatch = new Stopwatch();

    /// <summary>
    /// Index into the document's break-position list. It starts at 1, so entry 0 is never used as a
    /// break.
    /// </summary>
    private int sectionBreakIndex = 1;

    internal OpenXmlExporter(ConversionContext context, Stream stream)
        : base(context, stream)
    {
        resources = new ResourcePack();
    }

    public override void Initialize()
    {
        archive = new PackageArchive();
        document = BuildRenderContext(archive);
        builderContext = new BuilderContext(document, archive);
        writer = new PackageWriter(resources);
        writer.PrepareStream(GetDocument().afwt());
        // Sets the kind on a shared registry instance before any node is written.
        NamespaceRegistry.Instance().SetKind(NamespaceRegistry.NamespacesType.OpenXml);
        writer.BeginDocument();
        writer.WriteNode(new ChildNode2(StringTable5.Lookup(-844726724), new DocumentSerializer()));
        writer.WriteNode(new ChildNode2(StringTable5.Lookup(-844730159), new DocumentBodyWriter()));
    }

    /// <summary>
    /// The package is completed first. An attached source stream is then rewound to 0 and copied
    /// into the returned entry, and finally the resources are written to the output stream.
    /// </summary>
    public override RenderResult Render()
    {
        ArchiveEntry2 entry = WritePackage();
        if (GetDocument().afwt() != null)
        {
            GetDocument().afwt().Position = 0L;
            StreamCopier.bepx(GetDocument().afwt(), entry.bjon());
        }
        zfe.gmsh(resources, false);
        resources.WriteTo(GetStream());
        return result;
    }

    private ArchiveEntry2 WritePackage()
    {
        // The last section is written before the document entry is finished. The content, drawing,
        // settings, property and relationship parts follow it.
        WriteSection(null, true);
        writer.Flush3();
        writer.Flush3();
        ArchiveEntry2 entry = writer.FinishDocument();
        document.eaqp(result);
        ContentItem3 contentItem = new ContentItem3();
        contentItem.fhof(document);
        writer.AddItem(contentItem);
        ExportSectionBuilder sectionBuilder = new ExportSectionBuilder();
        sectionBuilder.Build(document);
        writer.AddDrawing(sectionBuilder);
        ChannelSetup settings = new ChannelSetup();
        settings.Initialize(document, writer);
        writer.AddSettings(settings);
        writer.WriteAppProperties();
        writer.WriteThemePart();
        writer.WriteUserInfo();
        writer.WriteSummaryInfo(document.eaps());
        writer.WriteRelationships();
        document.eaqu();
        return entry;
    }

    internal override void RegisterSection(PageLinks section)
    {
        section.__n8d45fdb1f73ef778fcb18512(this);
    }

    public void Visit(LayoutState3 state)
    {
    }

    /// <summary>
    /// Example with sections A, B and C: A is attached and stored. B writes A and becomes current,
    /// and C writes B. Render's final WriteSection writes C.
    /// </summary>
    public void Visit(PageLinks section)
    {
        if (sectionCount == 0)
        {
            section.__n8d45fdb1f73ef778fcb18512(result);
            section.__n8d45fdb1f73ef778fcb18512(builderContext);
            currentSection = section;
            sectionCount++;
            return;
        }
        WriteSection(section, false);
        currentSection = section;
        sectionCount++;
    }

    public void Visit(FloatingShape shape)
    {
    }

    public void Visit(EmptyParagraph paragraph)
    {
    }

    public void Visit(Paragraph paragraph)
    {
    }

    public void Visit(CanvasItem item)
    {
    }

    public void Visit(FormattedTextRun run)
    {
    }

    public void Visit(Hyperlink3 hyperlink)
    {
    }

    public void Visit(StyledRun run)
    {
    }

    private void WriteSection(PageLinks section, bool isFinal)
    {
        PageLinks nextSection = isFinal ? null : section;
        stopwatch.Reset();
        stopwatch.Start();
        // Compares six values of the incoming section with the current one. In the final call
        // nextSection is null, so the layout always counts as unchanged.
        bool layoutChanged = nextSection != null && (nextSection.edyw() != currentSection.edyw() || nextSection.edyy() != currentSection.edyy() || nextSection.edza() != currentSection.edza() || nextSection.edzc() != currentSection.edzc() || nextSection.edze() != currentSection.edze() || nextSection.edzg() != currentSection.edzg());
        bool sameLayout = !layoutChanged;
        // Skipped only for the final section in Flow recognition mode.
        if (!isFinal || GetDocument().afwg().bsdq() != Aspose.Doc.wordcore.DocRecognitionMode.Flow)
        {
            abca.gylf(builderContext);
        }
        // When the layout is unchanged, gyle runs before gylg would. When it changed, gylg runs
        // first and gyle after. The final call runs gylg alone.
        if (sameLayout && !isFinal)
        {
            abca.gyle(builderContext);
        }
        if (layoutChanged || isFinal)
        {
            abca.gylg(currentSection, builderContext);
        }
        if (!isFinal && !sameLayout)
        {
            abca.gyle(builderContext);
        }
        // True while the first section is being written, because Visit increments the count only
        // after calling WriteSection.
        if (sectionCount == 1)
        {
            archive.ComposeOutput();
        }
        document.eaqt(archive, false);
        document.eaqg();
        archive.CaptureMarks();
        paragraphEnd = document.eaqe().GetManifest().gteg;
        // The readers are rebuilt over the writers' underlying streams, so later reads see what
        // was just written.
        archive.SetIndexReader(new BinaryReader(archive.GetTailWriter().BaseStream));
        archive.SetContentReader(new BinaryReader(archive.GetBodyWriter().BaseStream));
        archive.SetAuxReader(new BinaryReader(archive.GetAuxWriter().BaseStream));
        if (!isFinal)
        {
            section.__n8d45fdb1f73ef778fcb18512(result);
            section.__n8d45fdb1f73ef778fcb18512(builderContext);
        }
        Styles styles = new Styles();
        styles.bnbi(writer);
        styles.bnbk(document);
        styles.bnbl(lastParagraphs);
        TableLayoutBuilder tableBuilder = new TableLayoutBuilder();
        tableBuilder.SetDocument(document);
        tableBuilder.SetStyles(styles);
        // Next break position from the list, or cihn() when the list is exhausted. A position of 1
        // is treated like no break. With list [0, 40, 90] and index 1, the break falls at
        // paragraph 40.
        long breakPosition = sectionBreakIndex < document.eaqk().cezg().Count ? document.eaqk().cezg()[sectionBreakIndex] : document.eaql().cihn();
        if (breakPosition == 1L)
        {
            breakPosition = document.eaql().cihn();
        }
        // Each pass takes its new index from the table builder or from styles, so the loop ends
        // only if they return an index past the one they were given.
        while (paragraphIndex < paragraphEnd)
        {
            // Section properties come from the page record just before the break, or page 0 when
            // the break is at 0. They are written as a paragraph. breakPosition then moves to
            // cihn(), so each call emits at most one break.
            if (paragraphIndex >= breakPosition)
            {
                SectionProperties sectionProperties = new SectionProperties();
                PageRecord page = document.eaqk().cezi(breakPosition == 0L ? 0L : breakPosition - 1L);
                sectionProperties.ParseSectionProperties(document, page);
                ParagraphNumbering breakParagraph = new ParagraphNumbering();
                breakParagraph.SetNumbering(new NumberingProperties());
                breakParagraph.GetNumbering().gxhy(new CharacterProperties());
                breakParagraph.GetNumbering().gxia(sectionProperties);
                writer.WriteElement(new ChildNode2(StringTable5.Lookup(-844730138), breakParagraph));
                sectionBreakIndex++;
                breakPosition = document.eaql().cihn();
            }
            Paragraphs2 paragraphs = document.eaqi().asxm().Count > 0 ? document.eaqi().asxs(paragraphIndex) : lastParagraphs;
            TableLayoutBuilder.RowState rowState = new TableLayoutBuilder.RowState(paragraphs);
            // The table path writes a row range and leaves lastParagraphs untouched. Only the
            // paragraph path updates it.
            if (rowState.elax)
            {
                RowRange rowRange = new RowRange();
                paragraphIndex = tableBuilder.WriteTableRange(rowRange, paragraphIndex, 1u);
                writer.WriteElement(new ChildNode2(StringTable5.Lookup(-844730130), rowRange));
            }
            else
            {
                ParagraphNumbering paragraph = new ParagraphNumbering();
                paragraphIndex = styles.bnbm(paragraph, paragraphIndex, false, paragraphEnd);
                writer.WriteElement(new ChildNode2(StringTable5.Lookup(-844730138), paragraph));
                lastParagraphs = paragraphs;
            }
        }
        if (isFinal)
        {
            SectionProperties finalProperties = new SectionProperties();
            // Reads the second-to-last entry of the break-position list, so that list needs at
            // least two entries here.
            PageRecord lastPage = document.eaqk().cezi(document.eaqk().cezg()[document.eaqk().cezg().Count - 2]);
            finalProperties.ParseSectionProperties(document, lastPage);
            writer.WriteElement(new ChildNode2(StringTable5.Lookup(-844730124), finalProperties));
        }
        // The section just written is disposed, and the streams are rebased and marked again,
        // ready for the next section.
        currentSection.Dispose();
        document.eaqh();
        archive.RebaseStreams();
        document.eaqg();
        archive.CaptureMarks();
        stopwatch.Stop();
        TraceLog.Write(stopwatch.Elapsed.TotalMilliseconds.ToString(), this);
        // The trailing page event is raised only after the final section and only when the afwj
        // target exists.
        if (GetDocument() == null || GetDocument().afwj() == null || !isFinal)
        {
            return;
        }
        GetDocument().afwj().__nb8b1b685d5153caceda66d4f(new PageEvent(1, 0, PageEvent.BreakKind.Trailing));
    }
}
