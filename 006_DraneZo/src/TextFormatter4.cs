/*
 * Builds a text document out of chain links and also exposes its state and methods to a dynamic
 * member layer keyed by integer hashes. AppendRows turns a list of links into one block of
 * formatted rows. RenderAll wraps each block and emits an indexed entry per block between a fixed
 * header and footer, while GetText prefers explicitly set Text over that rendering. SetMember and
 * Invoke reach Text and Blocks through the same helpers the typed methods use, and Reset, run by
 * the constructor, clears Text and starts Blocks empty.
 */
using System.Text;

internal sealed class TextFormatter4 : DynamicMemberBase
{
    /// <summary>
    /// When non-null, GetText returns this instead of rendering; null means render from Blocks.
    /// </summary>
    public string Text;
    /// <summary>
    /// Each element is the row list from one AppendRows call; RenderAll resolves the elements back
    /// to string lists.
    /// </summary>
    public DynamicArray<object> Blocks;

    public TextFormatter4()
    {
        Reset(this);
    }

    public string SetText(object value)
    {
        string result = StringOps.ToStr(value);
        Text = result;
        return result;
    }

    public string GetText()
    {
        if (Text == null)
        {
            return RenderAll();
        }
        return Text;
    }

    public void AppendRows(DynamicArray<object> links)
    {
        DynamicArray<string> rows = new DynamicArray<string>();
        int index;
        string text = string.Empty;
        for (index = 0; index < links.Count; index++)
        {
            ChainLink link = (ChainLink)links[index];
            // Labeled links use their label as the code and leave the carried prefix untouched.
            if (link.Label != null)
            {
                rows.Add(FormatConstraint(link, link.Label));
                continue;
            }
            // The prefix carries across iterations: a relative link extends it after a separator,
            // while any other link replaces it with just its own 1-based number. For an absolute
            // link followed by a relative one, the second row's code is both numbers joined by the
            // separator plus that link's Code; Code itself never enters the carried prefix.
            if (index != 0)
            {
                text = StringOps.Concat(text, StringDecoder2.GetString(1580704052));
            }
            if (link.IsRelative)
            {
                text = StringOps.Concat(text, StringOps.Concat(StringDecoder2.GetString(1580711229), StringOps.ToStr(index + 1)));
            }
            else
            {
                text = StringOps.Concat(StringDecoder2.GetString(1580711229), StringOps.ToStr(index + 1));
            }
            rows.Add(FormatConstraint(link, StringOps.Concat(text, link.Code)));
        }
        // All rows from one call form a single block, so RenderAll emits one item per AppendRows
        // call.
        Blocks.Add(rows);
    }

    public string FormatItemLabel(int index, string content)
    {
        return StringOps.Concat(StringOps.Concat(StringOps.Concat(StringOps.Concat(StringOps.Concat(StringDecoder2.GetString(1579385741), StringOps.ToStr(index)), StringDecoder2.GetString(1579385770)), StringDecoder2.GetString(1579385438)), content), StringDecoder2.GetString(1579385357));
    }

    public string FormatConstraint(ChainLink link, string code)
    {
        // Fields go in a fixed order: Id, Level, the kind's name, the given code, the timestamp
        // after RoundHalfAway, then BuildLabel's output for the link's kind and properties.
        string head = StringOps.Concat(StringOps.Concat(StringOps.Concat(StringDecoder2.GetString(1579385370), StringOps.ToStr(link.Id)), StringDecoder2.GetString(1580708027)), StringDecoder2.GetString(1579385376));
        string text = StringOps.Concat(StringOps.Concat(StringOps.Concat(head, StringOps.ToStr(link.Level)), StringDecoder2.GetString(1579440918)), StringDecoder2.GetString(1579385545));
        text = StringOps.Concat(StringOps.Concat(StringOps.Concat(text, GetKindName(link.Kind)), StringDecoder2.GetString(1579440918)), StringDecoder2.GetString(1579385553));
        text = StringOps.Concat(StringOps.Concat(StringOps.Concat(text, code), StringDecoder2.GetString(1579440918)), StringDecoder2.GetString(1579385592));
        text = StringOps.Concat(StringOps.Concat(text, StringDecoder2.GetString(1579400237)), StringDecoder2.GetString(1579385502));
        text = StringOps.Concat(StringOps.Concat(text, StringOps.ToStr(MathUtil2.RoundHalfAway(link.Timestamp))), StringDecoder2.GetString(1579385508));
        text = StringOps.Concat(StringOps.Concat(text, StringDecoder2.GetString(1579400417)), StringDecoder2.GetString(1579388238));
        text = StringOps.Concat(StringOps.Concat(StringOps.Concat(text, BuildLabel(link.Kind, link.Properties)), StringDecoder2.GetString(1579388252)), StringDecoder2.GetString(1579388269));
        return text;
    }

    public string RenderAll()
    {
        string text = StringOps.Concat(StringOps.Concat(StringDecoder2.GetString(1579398407), StringDecoder2.GetString(1579388258)), StringDecoder2.GetString(1579388383));
        int counter = 0;
        string content;
        for (int i = 0; i < Blocks.Count; i++)
        {
            // Each block is resolved back to a string list, and its rows are joined with no
            // separator before FormatItemLabel wraps them with a 0-based index.
            DynamicArray<string> rows = (DynamicArray<string>)DynamicArray<object>.ResolveObject<string>((IDynamicObject)Blocks[i]);
            content = string.Empty;
            for (int j = 0; j < rows.Count; j++)
            {
                string row = rows[j];
                content = StringOps.Concat(content, row);
            }
            text = StringOps.Concat(text, FormatItemLabel(counter++, content));
        }
        // The second pass numbers from 1 and also writes counter - 1, so two blocks give the pairs
        // (1, 0) and (2, 1), matching the 0-based labels of the first pass.
        counter = 1;
        for (int i = 0; i < Blocks.Count; i++)
        {
            _ = (DynamicArray<string>)DynamicArray<object>.ResolveObject<string>((IDynamicObject)Blocks[i]);
            text = StringOps.Concat(text, StringOps.Concat(StringOps.Concat(StringOps.Concat(StringOps.Concat(StringOps.Concat(StringOps.Concat(StringDecoder2.GetString(1579388771), StringOps.ToStr(counter)), StringDecoder2.GetString(1580708027)), StringDecoder2.GetString(1579388680)), StringOps.ToStr(counter - 1)), StringDecoder2.GetString(1579440918)), StringDecoder2.GetString(1579388713)));
            counter++;
        }
        text = StringOps.Concat(text, StringDecoder2.GetString(1579388734));
        return text;
    }

    protected static void Reset(TextFormatter4 formatter)
    {
        formatter.Text = null;
        // Assigns a new list rather than clearing the old one, so an array handed out earlier
        // through GetFlags keeps its contents.
        formatter.Blocks = new DynamicArray<object>();
    }

    public static string GetKindName(MarkerKind2 kind)
    {
        // Identity values 1 to 3 get their own names; any other value, including 0, gets the
        // default name.
        switch (kind.Identity)
        {
            case 1:
                return StringDecoder2.GetString(1580449328);
            case 2:
                return StringDecoder2.GetString(1580296904);
            case 3:
                return StringDecoder2.GetString(1580296751);
            default:
                return StringDecoder2.GetString(1580566404);
        }
    }

    public static string BuildLabel(MarkerKind2 kind, object properties)
    {
        string text = string.Empty;
        // Only a null or Standard kind gets this leading part, and only when the looked-up member
        // converts to non-null; its value then appears three times in the template.
        if (kind == null || ReferenceEquals(kind, MarkerKind2.Standard))
        {
            if (StringOps.ToStr(StringOps.GetMember(properties, StringDecoder2.GetString(1580593294), 1266519994, true)) != null)
            {
                text = StringOps.Concat(StringOps.Concat(StringOps.Concat(StringOps.Concat(StringOps.Concat(StringOps.Concat(StringDecoder2.GetString(1579385004), StringOps.ToStr(StringOps.GetMember(properties, StringDecoder2.GetString(1580593294), 1266519994, true))), StringDecoder2.GetString(1579385014)), StringOps.ToStr(StringOps.GetMember(properties, StringDecoder2.GetString(1580593294), 1266519994, true))), StringDecoder2.GetString(1579385664)), StringOps.ToStr(StringOps.GetMember(properties, StringDecoder2.GetString(1580593294), 1266519994, true))), StringDecoder2.GetString(1579385681));
            }
        }
        // The three group checks run independently on the same flag value, so a value in several
        // groups adds several parts in first, second, third order; a value of zero adds none.
        if ((int)StringOps.GetNumber(properties, StringDecoder2.GetString(1580698838), 69051697, true) != 0)
        {
            if (FlagChecker.IsFirstGroup((int)StringOps.GetNumber(properties, StringDecoder2.GetString(1580698838), 69051697, true)))
            {
                text = StringOps.Concat(text, StringDecoder2.GetString(1579385722));
            }
            if (FlagChecker.IsSecondGroup((int)StringOps.GetNumber(properties, StringDecoder2.GetString(1580698838), 69051697, true)))
            {
                text = StringOps.Concat(text, StringDecoder2.GetString(1579385601));
            }
            if (FlagChecker.IsThirdGroup((int)StringOps.GetNumber(properties, StringDecoder2.GetString(1580698838), 69051697, true)))
            {
                text = StringOps.Concat(text, StringDecoder2.GetString(1579385644));
            }
        }
        // The option and scale parts are appended for every kind; each adds nothing when the
        // option is empty or the scale is 11.
        text = StringOps.Concat(text, FormatExpression((ColorMatchOption)StringOps.GetMember(properties, StringDecoder2.GetString(1580696711), 1247572323, true)));
        text = StringOps.Concat(text, FormatScale(StringOps.GetNumber(properties, StringDecoder2.GetString(1580717151), 1280549057, true)));
        return text;
    }

    public static string FormatExpression(ColorMatchOption option)
    {
        if (option.IsEmpty())
        {
            return string.Empty;
        }
        return StringOps.Concat(StringOps.Concat(StringDecoder2.GetString(1579385648), option.GetDisplayName()), StringDecoder2.GetString(1579440918));
    }

    public static string FormatScale(double scale)
    {
        // A scale of exactly 11 adds nothing; any other value is doubled and rounded, so 12 writes
        // 24 in both places.
        if (scale == 11.0)
        {
            return string.Empty;
        }
        return StringOps.Concat(StringOps.Concat(StringOps.Concat(StringOps.Concat(StringOps.Concat(StringDecoder2.GetString(1579385817), StringOps.ToStr(MathUtil2.RoundHalfAway(scale * 2.0))), StringDecoder2.GetString(1579440918)), StringDecoder2.GetString(1579385828)), StringOps.ToStr(MathUtil2.RoundHalfAway(scale * 2.0))), StringDecoder2.GetString(1579440918));
    }

    public override object SetMember(string name, int hash, object value, bool flag)
    {
        int num = hash;
        // Hashes 4393399 and 5991895 both store into Text through StringOps.ToStr, the first by
        // way of SetText. The caller gets back its original object, not the converted string.
        if (num == 4393399)
        {
            SetText(value);
            return value;
        }
        // Comparing against 5991895 first splits the remaining hashes into two ranges; a hash
        // matched on neither side goes to the base class.
        if (num > 5991895)
        {
            if (num == 55944559)
            {
                // Replaces the whole block list with the resolved array rather than appending to
                // it.
                Blocks = (DynamicArray<object>)DynamicArray<object>.ResolveObject<object>((IDynamicObject)value);
                return value;
            }
        }
        else
        {
            if (num == 5991895)
            {
                Text = StringOps.ToStr(value);
                return value;
            }
        }
        return base.SetMember(name, hash, value, flag);
    }

    public override object GetFlags(string name, int hash, bool optionA, bool optionB, bool optionC)
    {
        switch (hash)
        {
            case 4393399:
                return GetText();
            // Unlike 4393399, which renders Blocks when Text is null, this returns the raw field,
            // which may be null.
            case 5991895:
                return Text;
            case 55944559:
                return Blocks;
            // The six method hashes here are the same ones Invoke dispatches on, so each binding
            // pairs a name with a hash Invoke handles.
            case 431579994:
                return new TargetMethodBinding(this, StringDecoder2.GetString(1579398081), 431579994);
            case 1177442722:
                return new TargetMethodBinding(this, StringDecoder2.GetString(1579397343), 1177442722);
            case 1282343273:
                return new TargetMethodBinding(this, StringDecoder2.GetString(1579388869), 1282343273);
            case 1081434510:
                return new TargetMethodBinding(this, StringDecoder2.GetString(1579388887), 1081434510);
            case 1398067541:
                return new TargetMethodBinding(this, StringDecoder2.GetString(1579388898), 1398067541);
            case 649581134:
                return new TargetMethodBinding(this, StringDecoder2.GetString(1579397939), 649581134);
            default:
                return base.GetFlags(name, hash, optionA, optionB, optionC);
        }
    }

    public override object Invoke(string name, int hash, object[] args)
    {
        switch (hash)
        {
            case 431579994:
                return SetText(args[0]);
            case 649581134:
                return GetText();
            case 1081434510:
                return FormatItemLabel(StringOps.ToInt(args[0]), StringOps.ToStr(args[1]));
            case 1177442722:
                return RenderAll();
            case 1282343273:
                return FormatConstraint((ChainLink)args[0], StringOps.ToStr(args[1]));
            case 1398067541:
                // AppendRows has no result, so the call returns null.
                AppendRows((DynamicArray<object>)DynamicArray<object>.ResolveObject<object>((IDynamicObject)args[0]));
                return null;
            default:
                return base.Invoke(name, hash, args);
        }
    }

    public override void SetHandler(DynamicArray<string> names)
    {
        // Three names are added before the base class adds its own.
        names.Add(StringDecoder2.GetString(1579388814));
        names.Add(StringDecoder2.GetString(1581156906));
        names.Add(StringDecoder2.GetString(1580712225));
        base.SetHandler(names);
    }
}
