/*
 * Represents parsed values as nodes in a doubly linked chain, where each node stores a short kind
 * code and links to the node before and after it. The nested subclasses hold a number, a number
 * with free unit text, plain text, a function-style call, a list or a compound value. The static
 * factories pass the given previous node to a constructor, which appends the new node after it.
 * Abs walks back to the chain head and Floor walks forward. Container nodes keep the head of a
 * child chain, which Invert returns and ToString joins with commas or spaces. CloneWith,
 * DetachToList and LinkList copy, split and rejoin chains.
 */
using System;

#pragma warning disable 1591

internal abstract partial class TokenSplitter : IMeasurement
{
    /// <summary>
    /// Back link toward the chain head, null on the first node; Abs follows these links and Ceiling
    /// returns this one.
    /// </summary>
    private IMeasurement previous;
    /// <summary>
    /// Forward link, set by the constructor of the node appended after this one or by LinkList, and
    /// cleared by DetachToList; Floor returns it and every ToString loop follows it.
    /// </summary>
    private IMeasurement next;
    /// <summary>
    /// Kind code of the value; subclasses fix their own (IntNode 13, StringNode 35, TextNode 36,
    /// CallNode 41, UnitNode 42, CompoundNode 65, NamedListNode 66), while FloatNode, ListNode and
    /// KindTextNode take it from the caller.
    /// </summary>
    private short kind;

    /// <summary>
    /// Appending rewrites previous.next to this node; if previous already had a successor, that
    /// successor keeps its back link, so chains are built in order from the head. A non-null
    /// previous that is not a TokenSplitter makes the cast throw InvalidCastException.
    /// </summary>
    protected TokenSplitter(short kind, IMeasurement previous)
    {
        this.previous = previous;
        this.kind = kind;

        if (previous != null)
        {
            ((TokenSplitter)previous).next = this;
        }
    }


    /// <summary>
    /// Built once when the type is initialized and shared by every node.
    /// </summary>
    private static System.Text.RegularExpressions.Regex pattern = new System.Text.RegularExpressions.Regex(StringDecoder2.GetString(1580384048));

    /// <summary>
    /// The base answer is false; ListNode, CompoundNode and CallNode override it and return true
    /// whenever they hold a child chain.
    /// </summary>
    public virtual bool IsEmpty()
    {
        return false;
    }

    public short GetInt16()
    {
        return kind;
    }

    /// <summary>
    /// Follows back links until a node has no previous: for A&lt;-B&lt;-C, C.Abs() steps to B, then
    /// A, and returns A, one step per node.
    /// </summary>
    public IMeasurement Abs()
    {
        IMeasurement node = this;

        while (node.Ceiling() != null)
        {
            node = node.Ceiling();
        }

        return node;
    }

    public IMeasurement Floor()
    {
        return next;
    }

    public IMeasurement Ceiling()
    {
        return previous;
    }

    /// <summary>
    /// The base typed accessors throw InvalidOperationException, and only subclasses holding that
    /// content override them, so callers must know the node type first: IntNode and FloatNode give
    /// GetSingle, text nodes give GetLabel, containers give Invert.
    /// </summary>
    public virtual int GetInt32()
    {
        throw new System.InvalidOperationException();
    }

    public virtual float GetSingle()
    {
        throw new System.InvalidOperationException();
    }

    /// <summary>
    /// Maps the kind code to text through the decoder, and kind 14 gives an empty string. Codes 24
    /// to 27 and every unlisted code throw InvalidOperationException with the code formatted into
    /// the message. This includes codes that CreateFromToken gives FloatNode for some units, such
    /// as 44 to 46, 48, 63 and 64. UnitNode overrides this to return its stored unit.
    /// </summary>
    public virtual string GetName()
    {
        switch (kind)
        {
            case 14:
                return string.Empty;


            case 15:
                return StringDecoder2.GetString(1580722358);

            case 16:
                return StringDecoder2.GetString(1580723017);

            case 17:
                return StringDecoder2.GetString(1580723008);

            case 18:
                return StringDecoder2.GetString(1580723035);

            case 19:
                return StringDecoder2.GetString(1580723026);

            case 20:
                return StringDecoder2.GetString(1580723045);

            case 21:
                return StringDecoder2.GetString(1580709982);

            case 22:
                return StringDecoder2.GetString(1580723068);

            case 23:
                return StringDecoder2.GetString(1580711229);

            case 28:
                return StringDecoder2.GetString(1580381897);

            case 29:
                return StringDecoder2.GetString(1580381909);

            case 30:
                return StringDecoder2.GetString(1580381891);

            case 31:
                return StringDecoder2.GetString(1580631816);

            case 32:
                return StringDecoder2.GetString(1580565707);

            case 33:
                return StringDecoder2.GetString(1580381934);

            case 34:
                return StringDecoder2.GetString(1580381921);

            case 52:
                return StringDecoder2.GetString(1580381837);

            case 53:
                return StringDecoder2.GetString(1580381828);

            case 54:
                return StringDecoder2.GetString(1580381855);

            case 55:
                return StringDecoder2.GetString(1580381840);

            case 24:
            case 25:
            case 26:
            case 27:
            default:
                throw new System.InvalidOperationException(string.Format(StringDecoder2.GetString(1580384213), this.kind));
        }
    }

    /// <summary>
    /// The base title is empty; ListNode, CallNode and NamedListNode override it to supply the text
    /// printed before the parentheses.
    /// </summary>
    public virtual string GetTitle()
    {
        return string.Empty;
    }

    public virtual IMeasurement Invert()
    {
        throw new System.InvalidOperationException();
    }

    public virtual string GetLabel()
    {
        throw new System.InvalidOperationException();
    }

    public static IMeasurement CreateTextNode(IMeasurement previous, string text)
    {
        return new TextNode(previous, text);
    }

    public static IMeasurement CreateStringNode(IMeasurement previous, string text)
    {
        return new StringNode(previous, text);
    }

    public static IMeasurement CreateIntNode(IMeasurement previous, int value)
    {
        return new IntNode(previous, value);
    }

    /// <summary>
    /// Passes no text, unlike CreateKindTextNode below.
    /// </summary>
    public static IMeasurement CreateKindNode(IMeasurement previous, short kind)
    {
        return new KindTextNode(kind, previous);
    }

    public static IMeasurement CreateKindTextNode(IMeasurement previous, short kind, string text)
    {
        return new KindTextNode(kind, text, previous);
    }

    public static IMeasurement CreateFloatNode(IMeasurement previous, short kind, float value)
    {
        return new FloatNode(kind, value, previous);
    }

    /// <summary>
    /// Keeps the unit as free text under kind 42, for units that have no kind code of their own.
    /// </summary>
    public static IMeasurement CreateFloatTextNode(IMeasurement previous, float value, string unit)
    {
        return new UnitNode(previous, value, unit);
    }

    public static IMeasurement CreateCallNode(IMeasurement previous, string name, IMeasurement arguments)
    {
        return new CallNode(previous, name, arguments);
    }

    public static IMeasurement CreateCompoundNode(IMeasurement previous, IMeasurement items, IMeasurement leading)
    {
        return new CompoundNode(previous, items, leading);
    }

    public static IMeasurement CreateListNode(IMeasurement previous, short kind, IMeasurement items)
    {
        return new ListNode(previous, kind, items);
    }

    public static IMeasurement CreateNamedListNode(IMeasurement previous, string name, IMeasurement items)
    {
        return new NamedListNode(previous, name, items);
    }

    /// <summary>
    /// Kind 47 is one of the codes that KindByName and ListNode.GetTitle tie to a name, so this
    /// list prints with that title.
    /// </summary>
    public static IMeasurement CreateSeparatedListNode(IMeasurement previous, IMeasurement items)
    {
        return new ListNode(previous, 47, items);
    }

    /// <summary>
    /// Builds a list node of three or four integer components from a token's text. A decoded prefix
    /// is prepended and the switch uses length minus one, with digits read from index 1 onward, so
    /// each case counts the characters after the first. Three or four digits each expand to a byte;
    /// six or eight are read in pairs. Any other count, or any character that is not a hex digit,
    /// throws CharUtils.FromParseContext(token).
    /// </summary>
    public static IMeasurement ParseHexValue(IMeasurement previous, Token3 token)
    {
        IMeasurement components = null;
        string hex = StringDecoder2.GetString(1580711850) + token.GetBaseValue().bldv();
        int kind;
        switch (hex.Length - 1)
        {
            case 3:
                {
                    // Lower-casing first means IsHexDigit and HexValue always see one letter case.
                    char red = char.ToLower(hex[1]);
                    char green = char.ToLower(hex[2]);
                    char blue = char.ToLower(hex[3]);
                    if (!CharUtils.IsHexDigit(red) || !CharUtils.IsHexDigit(green) || !CharUtils.IsHexDigit(blue))
                    {
                        throw CharUtils.FromParseContext(token);
                    }

                    int redValue = CharUtils.HexValue(red);
                    // Repeats the nibble in the high half: 'a' gives 10, and 10 | (10 << 4) = 10 |
                    // 160 = 170, the same value the two-digit form "aa" yields.
                    redValue |= (redValue << 4);

                    int greenValue = CharUtils.HexValue(green);
                    greenValue |= (greenValue << 4);

                    int blueValue = CharUtils.HexValue(blue);
                    blueValue |= (blueValue << 4);

                    components = CreateIntNode(null, redValue);
                    components = CreateIntNode(components, greenValue);
                    components = CreateIntNode(components, blueValue);
                    // The three-component forms use kind 27 and the four-component forms use kind
                    // 56.
                    kind = 27;
                    break;
                }

            case 4:
                {
                    char red = char.ToLower(hex[1]);
                    char green = char.ToLower(hex[2]);
                    char blue = char.ToLower(hex[3]);
                    char alpha = char.ToLower(hex[4]);
                    // The checks are in a different order here, but all four digits must still
                    // pass before any value is read.
                    if (!CharUtils.IsHexDigit(alpha) || !CharUtils.IsHexDigit(red) || !CharUtils.IsHexDigit(green) || !CharUtils.IsHexDigit(blue))
                    {
                        throw CharUtils.FromParseContext(token);
                    }

                    int redValue = CharUtils.HexValue(red);
                    redValue |= (redValue << 4);

                    int greenValue = CharUtils.HexValue(green);
                    greenValue |= (greenValue << 4);

                    int blueValue = CharUtils.HexValue(blue);
                    blueValue |= (blueValue << 4);

                    int alphaValue = CharUtils.HexValue(alpha);
                    alphaValue |= (alphaValue << 4);

                    components = CreateIntNode(null, redValue);
                    components = CreateIntNode(components, greenValue);
                    components = CreateIntNode(components, blueValue);
                    components = CreateIntNode(components, alphaValue);
                    kind = 56;
                    break;
                }

            case 6:
                {
                    char redHigh = char.ToLower(hex[1]);
                    char redLow = char.ToLower(hex[2]);
                    char greenHigh = char.ToLower(hex[3]);
                    char greenLow = char.ToLower(hex[4]);
                    char blueHigh = char.ToLower(hex[5]);
                    char blueLow = char.ToLower(hex[6]);
                    if (!CharUtils.IsHexDigit(redHigh) || !CharUtils.IsHexDigit(redLow) || !CharUtils.IsHexDigit(greenHigh) || !CharUtils.IsHexDigit(greenLow) || !CharUtils.IsHexDigit(blueHigh) || !CharUtils.IsHexDigit(blueLow))
                    {
                        throw CharUtils.FromParseContext(token);
                    }

                    // Shift binds tighter than OR, so the high digit fills the upper four bits:
                    // "f0" gives 15 << 4 | 0 = 240.
                    int redValue = CharUtils.HexValue(redHigh) << 4 | CharUtils.HexValue(redLow);
                    int greenValue = CharUtils.HexValue(greenHigh) << 4 | CharUtils.HexValue(greenLow);
                    int blueValue = CharUtils.HexValue(blueHigh) << 4 | CharUtils.HexValue(blueLow);
                    components = CreateIntNode(null, redValue);
                    components = CreateIntNode(components, greenValue);
                    components = CreateIntNode(components, blueValue);
                    kind = 27;
                    break;
                }

            case 8:
                {
                    char redHigh = char.ToLower(hex[1]);
                    char redLow = char.ToLower(hex[2]);
                    char greenHigh = char.ToLower(hex[3]);
                    char greenLow = char.ToLower(hex[4]);
                    char blueHigh = char.ToLower(hex[5]);
                    char blueLow = char.ToLower(hex[6]);
                    char alphaHigh = char.ToLower(hex[7]);
                    char alphaLow = char.ToLower(hex[8]);
                    if (!CharUtils.IsHexDigit(redHigh) || !CharUtils.IsHexDigit(redLow) || !CharUtils.IsHexDigit(greenHigh) || !CharUtils.IsHexDigit(greenLow) || !CharUtils.IsHexDigit(blueHigh) || !CharUtils.IsHexDigit(blueLow) || !CharUtils.IsHexDigit(alphaHigh) || !CharUtils.IsHexDigit(alphaLow))
                    {
                        throw CharUtils.FromParseContext(token);
                    }

                    int redValue = CharUtils.HexValue(redHigh) << 4 | CharUtils.HexValue(redLow);
                    int greenValue = CharUtils.HexValue(greenHigh) << 4 | CharUtils.HexValue(greenLow);
                    int blueValue = CharUtils.HexValue(blueHigh) << 4 | CharUtils.HexValue(blueLow);
                    int alphaValue = CharUtils.HexValue(alphaHigh) << 4 | CharUtils.HexValue(alphaLow);
                    components = CreateIntNode(null, redValue);
                    components = CreateIntNode(components, greenValue);
                    components = CreateIntNode(components, blueValue);
                    components = CreateIntNode(components, alphaValue);
                    kind = 56;
                    break;
                }

            default:
                {
                    throw CharUtils.FromParseContext(token);
                }
        }

        // Each component was appended after the last one, so Abs walks back to the first and the
        // list's child chain starts there. The list node itself is appended after previous.
        return CreateListNode(previous, (short)kind, components.Abs());
    }

    /// <summary>
    /// Converts a numeric token into a node. A dimension's unit is compared with a fixed set of
    /// names, and the first match picks a FloatNode kind. A unit with no match becomes a UnitNode
    /// carrying the unit text. Plain numbers become IntNode or FloatNode of kind 14, and
    /// percentages become FloatNode of kind 23.
    /// </summary>
    public static IMeasurement CreateFromToken(IMeasurement previous, Token3 token)
    {
        switch (token.ctoo)
        {
            case TokenKind6.Dimension:
                {
                    // Lower-casing makes the matches below case-insensitive; the fallback at the
                    // end reads the reference again, so a UnitNode keeps the unit as written.
                    string unit = token.GetReference().bldv().ToLowerInvariant();

                    if (unit == StringDecoder2.GetString(1580723026))
                        return new FloatNode(19, (float)token.GetNumber(), previous);

                    if (unit == StringDecoder2.GetString(1580381897))
                        return new FloatNode(28, (float)token.GetNumber(), previous);

                    if (unit == StringDecoder2.GetString(1580381737))
                        return new FloatNode(44, (float)token.GetNumber(), previous);

                    if (unit == StringDecoder2.GetString(1580381731))
                        return new FloatNode(45, (float)token.GetNumber(), previous);

                    if (unit == StringDecoder2.GetString(1580381748))
                        return new FloatNode(46, (float)token.GetNumber(), previous);

                    // Two units are compared against the literals "x" and "s" instead of decoded
                    // names; they map to kinds 63 and 32.
                    if (unit == "x")
                        return new FloatNode(63, (float)token.GetNumber(), previous);

                    if (unit == StringDecoder2.GetString(1580722358))
                        return new FloatNode(15, (float)token.GetNumber(), previous);

                    if (unit == StringDecoder2.GetString(1580723017))
                        return new FloatNode(16, (float)token.GetNumber(), previous);

                    if (unit == StringDecoder2.GetString(1580381909))
                        return new FloatNode(29, (float)token.GetNumber(), previous);

                    if (unit == StringDecoder2.GetString(1580605651))
                        return new FloatNode(33, (float)token.GetNumber(), previous);

                    if (unit == StringDecoder2.GetString(1580723035))
                        return new FloatNode(18, (float)token.GetNumber(), previous);

                    if (unit == StringDecoder2.GetString(1580381881))
                        return new FloatNode(34, (float)token.GetNumber(), previous);

                    if (unit == StringDecoder2.GetString(1580723045))
                        return new FloatNode(20, (float)token.GetNumber(), previous);

                    if (unit == StringDecoder2.GetString(1580631816))
                        return new FloatNode(31, (float)token.GetNumber(), previous);

                    if (unit == StringDecoder2.GetString(1580723068))
                        return new FloatNode(22, (float)token.GetNumber(), previous);

                    if (unit == StringDecoder2.GetString(1580709982))
                        return new FloatNode(21, (float)token.GetNumber(), previous);

                    if (unit == StringDecoder2.GetString(1580723008))
                        return new FloatNode(17, (float)token.GetNumber(), previous);

                    if (unit == "s")
                        return new FloatNode(32, (float)token.GetNumber(), previous);

                    if (unit == StringDecoder2.GetString(1580381891))
                        return new FloatNode(30, (float)token.GetNumber(), previous);

                    if (unit == StringDecoder2.GetString(1580381947))
                        return new FloatNode(48, (float)token.GetNumber(), previous);

                    if (unit == StringDecoder2.GetString(1580381837))
                        return new FloatNode(52, (float)token.GetNumber(), previous);

                    if (unit == StringDecoder2.GetString(1580381828))
                        return new FloatNode(53, (float)token.GetNumber(), previous);

                    if (unit == StringDecoder2.GetString(1580381855))
                        return new FloatNode(54, (float)token.GetNumber(), previous);

                    if (unit == StringDecoder2.GetString(1580381840))
                        return new FloatNode(55, (float)token.GetNumber(), previous);

                    if (unit == StringDecoder2.GetString(1580644529))
                        return new FloatNode(64, (float)token.GetNumber(), previous);

                    return new UnitNode(previous, (float)token.GetNumber(), token.GetReference().bldv());
                }

            case TokenKind6.Number:
                // When IsNotNone is true the number is stored as an int and the node reports kind
                // 13; otherwise it stays a float with kind 14, whose GetName is empty.
                if (token.IsNotNone())
                {
                    return new IntNode(previous, (int)token.GetNumber());
                }

                return new FloatNode(14, (float)token.GetNumber(), previous);

            case TokenKind6.Percentage:
                return new FloatNode(23, (float)token.GetNumber(), previous);
        }

        // Reached for any token kind other than dimension, number or percentage.
        throw new System.ArgumentException();
    }

    public static IMeasurement CreateWrappedTextNode(IMeasurement previous, Token3 token)
    {
        return new WrappedTextNode(previous, token.GetBaseValue().bldv());
    }

    /// <summary>
    /// Copies one node and appends the copy after previous; the source's own links are not copied.
    /// Child chains, leading nodes and CssSelector parts are passed by reference, so the clone
    /// shares them with the source. The source must be a TokenSplitter.
    /// </summary>
    public static IMeasurement CloneWith(IMeasurement source, IMeasurement previous)
    {
        TokenSplitter node = (TokenSplitter)source;
        switch (node)
        {
            case UnitNode x:
                return new UnitNode(previous, x.GetSingle(), x.GetName());

            // The kind is copied so the unit code survives, and UnitNode, handled above, keeps its
            // unit text through GetName.
            case FloatNode x:
                return new FloatNode(x.kind, x.GetSingle(), previous);

            case CallNode x:
                return new CallNode(previous, x.GetTitle(), x.Invert());

            // NamedListNode derives from ListNode, so it must be matched first; otherwise it would
            // clone as a plain ListNode of kind 66 and lose its name.
            case NamedListNode x:
                return new NamedListNode(previous, x.GetTitle(), x.Invert());

            case ListNode x:
                return new ListNode(previous, x.GetInt16(), x.Invert());

            case StringNode x:
                return new StringNode(previous, x.GetLabel());

            case IntNode x:
                return new IntNode(previous, x.GetInt32());

            // GetLabel falls back to the throwing base when the text is null, so cloning a
            // KindTextNode without text throws.
            case KindTextNode x:
                return new KindTextNode(x.kind, x.GetLabel(), previous);

            case TextNode x:
                return new TextNode(previous, x.GetLabel());

            case WrappedTextNode x:
                return new WrappedTextNode(previous, x.GetLabel());

            case CompoundNode x:
                return new CompoundNode(previous, x.Invert(), x.GetLeading());

            case CssSelector x:
                return CssSelector.Create(previous, x.GetNameNode(), x.GetChildren());

            default:
                // Any node type not listed throws, with the node's kind passed to the error.
                throw CharUtils.InvalidValue(node.GetInt16());
        }
    }

    /// <summary>
    /// Walks forward from node and cuts both links of every node it visits, returning them in chain
    /// order. For A&lt;-&gt;B&lt;-&gt;C, DetachToList(B) returns [B, C] with all their links null
    /// and clears A.next, but leaves A out. A null node throws NullReferenceException at the first
    /// Floor call, because the do loop runs before any check.
    /// </summary>
    public static System.Collections.Generic.IList<IMeasurement> DetachToList(IMeasurement node)
    {
        System.Collections.Generic.List<IMeasurement> list = new System.Collections.Generic.List<IMeasurement>();

        do
        {
            TokenSplitter current = (TokenSplitter)node;
            // The successor must be read before its link is cleared below; reading it afterward
            // would give null and stop the loop after one node.
            IMeasurement following = node.Floor();

            if (current.previous != null)
            {
                ((TokenSplitter)current.previous).next = null;
                current.previous = null;
            }

            if (current.next != null)
            {
                ((TokenSplitter)current.next).previous = null;
                current.next = null;
            }

            list.Add(node);
            node = following;
        }
        while (node != null);

        return list;
    }

    /// <summary>
    /// Links the items in list order and returns the last one, so callers reach the head with Abs.
    /// Only links between neighbours are set: the first item's previous and the last item's next
    /// keep whatever they held. Lists from DetachToList have those links null, so the two calls
    /// round-trip.
    /// </summary>
    public static IMeasurement LinkList(System.Collections.Generic.IList<IMeasurement> items)
    {
        var enumerator = items.GetEnumerator();
        enumerator.MoveNext();

        var last = (TokenSplitter)enumerator.Current;

        while (enumerator.MoveNext())
        {
            var current = (TokenSplitter)enumerator.Current;
            current.previous = last;
            last.next = current;

            last = current;
        }

        return last;
    }

    /// <summary>
    /// Builds a new dictionary on each call. It pairs the same decoded names with the same codes
    /// (27, 50, 38, 58, 47) that ListNode.GetTitle returns for those kinds, so it reverses GetTitle
    /// for them. Kinds 25 and 26 have titles but no entry here. Lookups use the default ordinal,
    /// case-sensitive string comparison.
    /// </summary>
    internal static System.Collections.Generic.Dictionary<string, short> KindByName()
    {
        return new System.Collections.Generic.Dictionary<string, short>()
         {
             {
                 StringDecoder2.GetString(1580382020), 27 },
             {
                 StringDecoder2.GetString(1580382046), 50 },
             {
                 StringDecoder2.GetString(1580453923), 38 },
             {
                 StringDecoder2.GetString(1580384037), 58 },
             {
                 StringDecoder2.GetString(1580381954), 47 }
         };
    }

    /// <summary>
    /// List whose kind comes from the caller, holding the head of a child chain that is printed
    /// comma-separated after the title.
    /// </summary>
    private class ListNode : TokenSplitter
    {
        private IMeasurement items;

        public ListNode(IMeasurement previous, short kind, IMeasurement items) : base(kind, previous)
        {
            this.items = items;
        }

        public override bool IsEmpty()
        {
            return items != null;
        }

        public override IMeasurement Invert()
        {
            return items;
        }

        /// <summary>
        /// Kinds without a title here fall back to the empty base title, so ToString prints only
        /// the parenthesised items.
        /// </summary>
        public override string GetTitle()
        {
            switch (GetInt16())
            {
                case 50:
                    return StringDecoder2.GetString(1580382046);

                case 38:
                    return StringDecoder2.GetString(1580453923);

                case 27:
                    return StringDecoder2.GetString(1580382020);

                case 25:
                    return StringDecoder2.GetString(1580377063);

                case 26:
                    return StringDecoder2.GetString(1580377077);

                case 47:
                    return StringDecoder2.GetString(1580381954);

                case 58:
                    return StringDecoder2.GetString(1580384037);

                default:
                    return base.GetTitle();
            }
        }

        /// <summary>
        /// For kind 47 with children IntNode 1 -&gt; IntNode 2, this prints the kind-47 title
        /// followed by "(1,2)"; with no children it prints the title and "()".
        /// </summary>
        public override string ToString()
        {
            var builder = StringBuilderPool.Rent();
            builder.Append(GetTitle());
            builder.Append('(');

            if (items != null)
            {
                var item = items;

                builder.Append(item.ToString());
                item = item.Floor();

                while (item != null)
                {
                    builder.Append(',');
                    builder.Append(item.ToString());
                    item = item.Floor();
                }
            }

            builder.Append(')');

            // The string is taken before the builder goes back to the pool, because the pool may
            // hand the same builder to the next caller.
            string result = builder.ToString();
            StringBuilderPool.Return(builder);

            return result;
        }
    }

    /// <summary>
    /// Number whose unit is given only by the caller's kind code; GetName turns that code back into
    /// text.
    /// </summary>
    private sealed class FloatNode : TokenSplitter
    {
        private float value;

        public FloatNode(short kind, float value, IMeasurement previous) : base(kind, previous)
        {
            this.value = value;
        }

        public override float GetSingle()
        {
            return value;
        }

        public override string ToString()
        {
            // This uses Resources2.Culture, the same culture UnitNode formats with.
            return GetSingle().ToString(Resources2.Culture);
        }
    }

    /// <summary>
    /// Kind 24, which GetName rejects; ToString places the text between two fixed decoded strings.
    /// </summary>
    private sealed class WrappedTextNode : TokenSplitter
    {
        private string text;

        public WrappedTextNode(IMeasurement previous, string text) : base(24, previous)
        {
            this.text = text;
        }

        public override string GetLabel()
        {
            return text;
        }

        public override string ToString()
        {
            return StringDecoder2.GetString(1580384063) + GetLabel() + StringDecoder2.GetString(1580704161);
        }
    }

    /// <summary>
    /// Number with free unit text under kind 42; GetName returns the text instead of mapping the
    /// kind.
    /// </summary>
    private sealed class UnitNode : TokenSplitter
    {
        private float value;
        private string unit;

        public UnitNode(IMeasurement previous, float value, string unit) : base(42, previous)
        {
            this.value = value;
            this.unit = unit;
        }

        public override float GetSingle()
        {
            return value;
        }

        public override string GetName()
        {
            return unit;
        }

        public override string ToString()
        {
            // No separator is added: with value 2.5 and unit "u" the output is "2.5u", with the
            // decimal mark set by Resources2.Culture.
            return value.ToString(Resources2.Culture) + unit;
        }
    }

    /// <summary>
    /// Kind 36 text printed as is; CompoundNode reads such nodes' labels for its leading and
    /// trailing text.
    /// </summary>
    private sealed class TextNode : TokenSplitter
    {
        private string text;
        public TextNode(IMeasurement previous, string text) : base(36, previous)
        {
            this.text = text;
        }

        public override string GetLabel()
        {
            return text;
        }

        public override string ToString()
        {
            return GetLabel();
        }
    }

    /// <summary>
    /// Kind 65 node that prints a leading label, then its children separated by single spaces, then
    /// an optional trailing label.
    /// </summary>
    internal sealed class CompoundNode : TokenSplitter
    {
        private IMeasurement items;
        private IMeasurement leading;

        private IMeasurement trailing;

        public CompoundNode(IMeasurement previous, IMeasurement items, IMeasurement leading) : base(65, previous)
        {
            this.leading = leading;

            // Leading must be non-null, because its label is read here without a check. Only the
            // two label matches below set a trailing node; any other leading label leaves trailing
            // null, and nothing is printed after the children.
            if (this.leading.GetLabel() == StringDecoder2.GetString(1580709942))
            {
                trailing = CreateTextNode(null, StringDecoder2.GetString(1580709332));
            }

            if (this.leading.GetLabel() == StringDecoder2.GetString(1580704169))
            {
                trailing = CreateTextNode(null, StringDecoder2.GetString(1580704161));
            }

            this.items = items;
        }

        public override bool IsEmpty()
        {
            return items != null;
        }

        public IMeasurement GetLeading()
        {
            return leading;
        }

        public override IMeasurement Invert()
        {
            return items;
        }

        /// <summary>
        /// With leading label L, children A and B, and no trailing node, the output is "LA B", with
        /// no space between the leading label and the first child.
        /// </summary>
        public override string ToString()
        {
            var builder = StringBuilderPool.Rent();

            if (leading != null)
            {
                builder.Append(leading.GetLabel());
            }

            if (items != null)
            {
                var item = items;
                builder.Append(item.ToString());
                item = item.Floor();
                while (item != null)
                {
                    builder.Append(' ');
                    builder.Append(item.ToString());
                    item = item.Floor();
                }
            }

            if (trailing != null)
            {
                builder.Append(trailing.GetLabel());
            }

            string result = builder.ToString();
            StringBuilderPool.Return(builder);
            return result;
        }
    }

    private sealed partial class KindTextNode : TokenSplitter
    {
        /// <summary>
        /// May be null, in which case GetLabel falls back to the base and throws
        /// InvalidOperationException.
        /// </summary>
        private string text;

        public KindTextNode(short kind, string text, IMeasurement previous) : base(kind, previous)
        {
            this.text = text;
        }

        public override string GetLabel()
        {
            if (text != null)
            {
                return text;
            }

            return base.GetLabel();
        }

        public override string ToString()
        {
            return GetLabel();
        }
    }

    /// <summary>
    /// Kind 13 integer; GetSingle widens it to float for callers that read every number as a float.
    /// </summary>
    private sealed class IntNode : TokenSplitter
    {
        private int value;

        public IntNode(IMeasurement previous, int value) : base(13, previous)
        {
            this.value = value;
        }

        public override int GetInt32()
        {
            return value;
        }

        public override float GetSingle()
        {
            // The int-to-float conversion can round values beyond 2^24 in magnitude: 16777217
            // becomes 16777216.
            return value;
        }

        public override string ToString()
        {
            return GetInt32().ToString();
        }
    }

    /// <summary>
    /// Kind 41 node that prints its stored name followed by its arguments, comma-separated in
    /// parentheses, the same format ListNode uses.
    /// </summary>
    private sealed class CallNode : TokenSplitter
    {
        private string name;
        private IMeasurement arguments;

        public CallNode(IMeasurement previous, string name, IMeasurement arguments) : base(41, previous)
        {
            this.name = name;
            this.arguments = arguments;
        }

        public override bool IsEmpty()
        {
            return arguments != null;
        }

        public override string GetTitle()
        {
            return name;
        }

        public override IMeasurement Invert()
        {
            return arguments;
        }

        public override string ToString()
        {
            var builder = StringBuilderPool.Rent();
            builder.Append(GetTitle());
            builder.Append('(');

            if (arguments != null)
            {
                var argument = arguments;

                builder.Append(argument.ToString());
                argument = argument.Floor();

                while (argument != null)
                {
                    builder.Append(',');
                    builder.Append(argument.ToString());
                    argument = argument.Floor();
                }
            }

            builder.Append(')');
            string result = builder.ToString();
            StringBuilderPool.Return(builder);
            return result;
        }
    }

    /// <summary>
    /// Kind 35 text printed as stored, with nothing added around it.
    /// </summary>
    private sealed class StringNode : TokenSplitter
    {
        private string text;

        public StringNode(IMeasurement previous, string text) : base(35, previous)
        {
            this.text = text;
        }

        public override string GetLabel()
        {
            return text;
        }

        public override string ToString()
        {
            return GetLabel();
        }
    }

    /// <summary>
    /// Kind 66 list carrying its own name as the title; unlike ListNode it separates children with
    /// spaces.
    /// </summary>
    private sealed class NamedListNode : ListNode
    {
        private string name;

        public NamedListNode(IMeasurement previous, string name, IMeasurement items) : base(previous, 66, items)
        {
            this.name = name;
        }

        public override string GetTitle()
        {
            return name;
        }

        public override float GetSingle()
        {
            // Parses this node as a value and resolves it with two null arguments. A LengthValue3
            // result yields ComputeFontSize. Any other result falls through to the inherited
            // GetSingle, which throws InvalidOperationException. A ParseValue result that is not a
            // CssValue2 throws InvalidCastException at the cast.
            var length = ((CssValue2)CssValue2.ParseValue(this)).Resolve(null, null) as LengthValue3;

            if (length != null)
            {
                return length.ComputeFontSize();
            }

            return base.GetSingle();
        }

        public override string ToString()
        {
            var builder = StringBuilderPool.Rent();
            // The children are read through Invert because ListNode's field is private to it.
            var items = Invert();
            builder.Append(GetTitle());
            builder.Append('(');

            if (items != null)
            {
                var item = items;

                builder.Append(item.ToString());
                item = item.Floor();

                while (item != null)
                {
                    builder.Append(' ');
                    builder.Append(item.ToString());
                    item = item.Floor();
                }
            }

            builder.Append(')');
            string result = builder.ToString();
            StringBuilderPool.Return(builder);
            return result;
        }
    }
}
#pragma warning restore 1591
