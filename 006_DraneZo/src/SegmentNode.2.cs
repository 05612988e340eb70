/// <summary>
/// SegmentNode holds a run of positioned text with its box edges, linked to its neighbours along a
/// line through PreviousNode and NextNode and to nodes above and below through UpperLink and
/// LowerLink. InitializeNode builds it in one of two ways. Given a Token3, it copies that token's
/// text and geometry and scans the characters for spaces and script classes. Given only a
/// ChangeEvent, it makes an empty header node tied back to that event. EnsureValue lazily builds
/// and caches a DataBuffer of font attributes in FontData, which the GetValue getters and
/// MatchesValue read back. MergeInto folds one node into another and rewires both kinds of link,
/// while the SetField, GetField and InvokeMethod overrides expose the members by integer id and
/// hand unknown ids to the base class.
/// </summary>
internal sealed class SegmentNode : Token3 {
    /// <summary>
    /// Multiplies the height in EnsureValue when the node is not hidden; the static constructor
    /// sets it to 0.87.
    /// </summary>
    public static double SizeFactor;
    /// <summary>
    /// Written into a header node's buffer in place of its height-derived size; the static
    /// constructor sets it to 11.
    /// </summary>
    public static int DefaultSize;
    /// <summary>
    /// Only read and written through the field dispatchers; GetField and GetNumberField return it
    /// for id 1968336750 only when handleProperties is false.
    /// </summary>
    public double StoredWidth;
    /// <summary>
    /// Starts at -1, which HasNoBaseline treats as unset; ComputeBaselineSum adds it to GetBaseY as
    /// is, sentinel included.
    /// </summary>
    public double BaselineOffset;
    /// <summary>
    /// Starts at -1; ComputeOffset subtracts it from Right, so an unset value yields Right + 1.
    /// </summary>
    public double LeftOffset;
    /// <summary>
    /// Aux1 to Aux6 are only stored and returned through the id dispatchers here; InitializeNode
    /// sets Aux5 and Aux6 to -1 and leaves the rest at 0.
    /// </summary>
    public double Aux1;
    public double Aux2;
    public double Aux3;
    public double Aux4;
    public double Aux5;
    public double Aux6;
    /// <summary>
    /// Horizontal chain; MergeInto hands the absorbed node's outer neighbour to the surviving node
    /// and points that neighbour back.
    /// </summary>
    public SegmentNode PreviousNode;
    public SegmentNode NextNode;
    /// <summary>
    /// Vertical links, kept reciprocal by MergeInto: setting one node's UpperLink also sets the
    /// other node's LowerLink, and the reverse.
    /// </summary>
    public SegmentNode LowerLink;
    public SegmentNode UpperLink;
    /// <summary>
    /// Set during the constructor scan when any non-space character passes
    /// TextScriptClassifier.IsRightToLeft; HasDigits and HasIdeographs follow the IsArabicRange and
    /// IsIdeographic tests.
    /// </summary>
    public bool HasLetters;
    public bool HasDigits;
    public bool HasIdeographs;
    public bool IsTemporaryFont;
    /// <summary>
    /// Number of code 32 and code 160 characters found when the node was built from a token;
    /// MergeInto adds the absorbed node's count.
    /// </summary>
    public int SpaceCount;
    public bool IsHeader;
    public bool IsSuppressed;
    public bool IsCapped;
    /// <summary>
    /// Set only for header nodes, and that event's Node is pointed back at this node.
    /// </summary>
    public ChangeEvent Owner;
    public bool IsEmphasized;
    public double Padding;
    public ScaleNode Style;
    /// <summary>
    /// Zero means not yet computed; ComputeWidth fills it on first use with text present.
    /// </summary>
    public double CachedWidth;
    public bool IsLocked;
    public int Revision;
    /// <summary>
    /// Holds the DataBuffer built by EnsureValue, or whatever object SetField or SetNumberField
    /// stored under id 804866274.
    /// </summary>
    public object FontData;
    public bool IsFlagged;
    public bool EndsWithMark;
    public bool StartsWithMark;
    public int Rank;
    public int Order;
    public bool IsActive;
    /// <summary>
    /// Runs once before first use of the type, so both static defaults are in place before any
    /// constructor or EnsureValue call.
    /// </summary>
    static SegmentNode() {
        SizeFactor = 0.87;
        DefaultSize = 11;
    }
    /// <summary>
    /// Passes a default BaseArgs to the base constructor and does all real setup in InitializeNode.
    /// </summary>
    public SegmentNode(Token3 source, ChangeEvent changeEvent) : base(default(BaseArgs)) {
        InitializeNode(this, source, changeEvent);
    }
    /// <summary>
    /// Resets every flag and link, then takes the token path when source is non-null, else the
    /// header path when changeEvent is non-null. If both are given, changeEvent is ignored. With
    /// neither, the node keeps whatever text the base constructor left. Offsets and edge-mark flags
    /// are always set last, whichever path ran.
    /// </summary>
    protected static void InitializeNode(SegmentNode node, Token3 source, ChangeEvent changeEvent) {
        node.IsActive = false;
        node.StartsWithMark = false;
        node.EndsWithMark = false;
        node.IsFlagged = false;
        node.FontData = null;
        node.Revision = 0;
        node.IsLocked = false;
        node.CachedWidth = 0d;
        node.IsHeader = false;
        node.IsSuppressed = false;
        node.IsCapped = false;
        node.Style = null;
        node.IsEmphasized = false;
        node.SpaceCount = 0;
        node.SpaceCount = 0;
        node.PreviousNode = null;
        node.NextNode = null;
        node.LowerLink = null;
        node.UpperLink = null;
        node.HasLetters = false;
        node.HasDigits = false;
        node.HasIdeographs = false;
        node.Padding = 0d;
        node.IsTemporaryFont = false;
        if (source != null) {
            // Copies text, the four edges, font name, colour and tag from the source token, then
            // the scale, weight, hidden flag and id.
            Token3.Initialize(node, source.Content, source.Right, source.Bottom, source.Left, source.Top, source.FontName, source.ColorValue, source.Tag);
            node.Scale = source.Scale;
            node.Weight = source.Weight;
            node.IsHidden = source.IsHidden;
            node.Id = source.Id;
            // Derived from the copied font name, so it must follow Token3.Initialize.
            node.IsTemporaryFont = FileTypeResolver.IsTemporary(node.FontName);
            int index = 0;
            int length = source.Content.Length;
            // One pass over every index of the source text; CharIndexAt gives the character code
            // at that index. For "a b" SpaceCount ends at 1, and the two letters go through the
            // classifier tests.
            while (index < length) {
                int current = index++;
                int code = TextHelper.CharIndexAt(source.Content, current).Value;
                // Codes 32 and 160 are the ordinary and no-break space; they are only counted and
                // skip the script tests.
                if (code == 32 || code == 160) {
                    node.SpaceCount++;
                } else {
                    // Each flag is tested only until it first becomes true, after which its
                    // classifier call is skipped for the remaining characters.
                    if (!node.HasLetters && TextScriptClassifier.IsRightToLeft(code)) {
                        node.HasLetters = true;
                    }
                    // Because of the else, the ideograph test runs only when this branch did not
                    // fire, that is for characters outside the IsArabicRange test or once
                    // HasDigits is already set.
                    if (!node.HasDigits && TextScriptClassifier.IsArabicRange(code)) {
                        node.HasDigits = true;
                    } else if (!node.HasIdeographs && TextScriptClassifier.IsIdeographic(code)) {
                        node.HasIdeographs = true;
                    }
                }
            }
            // Runs after the scan, once the copied text and counts are in place.
            node.CountEdgeWhitespace();
        } else if (changeEvent != null) {
            node.IsHeader = true;
            node.Owner = changeEvent;
            // Back-link so the event can reach its node.
            node.Owner.Node = node;
            // Uses a font name from the string table and ColorSpec.AlphaMask as the colour, with
            // no tag.
            Token3.Initialize(node, string.Empty, changeEvent.Right, changeEvent.Bottom, changeEvent.Left, changeEvent.Top, StringTable5.Lookup(-844734844), ColorSpec.AlphaMask, null);
            // EnsureValue builds FontData here from the just-set font name and height; the number
            // under key 1280549057 is then overwritten with DefaultSize, replacing the
            // height-derived size.
            ValueConverter2.SetNumber(node.EnsureValue(), StringTable5.Lookup(-844729154), 1280549057, (double)DefaultSize);
        }
        // Sentinels of -1 are set after both branches, so every node starts with LeftOffset,
        // BaselineOffset, Aux5 and Aux6 unset.
        node.LeftOffset = -1d;
        node.BaselineOffset = -1d;
        node.Aux6 = -1d;
        node.Aux5 = -1d;
        // Computed from the text as it stands after initialization; text changed later does not
        // update these two fields.
        node.EndsWithMark = node.CheckEndsWithMark();
        node.StartsWithMark = node.HasBlankPrefix();
    }
    public bool GetActive() {
        return IsActive;
    }
    /// <summary>
    /// Reads the size stored under key 1280549057 in FontData. None of the GetValue getters calls
    /// EnsureValue, so they read FontData as it stands.
    /// </summary>
    public double GetValueAsDouble() {
        return ValueConverter2.GetNumber(FontData, StringTable5.Lookup(-844729154), 1280549057, true);
    }
    public string GetValueAsText() {
        // Reads the resolved font name stored under key 1266519994 by EnsureValue.
        return ValueConverter2.ToText(ValueConverter2.GetValue(FontData, StringTable5.Lookup(-844868247), 1266519994, true));
    }
    public bool GetValueIsTrue() {
        // Reads key 706732572, which EnsureValue initializes to false.
        return ValueConverter2.ToBool(ValueConverter2.GetValue(FontData, StringTable5.Lookup(-843736053), 706732572, true));
    }
    public bool GetFlagIsSet() {
        // Reads key 741163617, which EnsureValue initializes to false.
        return ValueConverter2.ToBool(ValueConverter2.GetValue(FontData, StringTable5.Lookup(-843736025), 741163617, true));
    }
    public ColorSpec GetValueAsRange() {
        // Reads key 1247572323, the ColorSpec EnsureValue builds from ColorValue.
        return (ColorSpec)ValueConverter2.GetValue(FontData, StringTable5.Lookup(-844749415), 1247572323, true);
    }
    public int GetValueAsInt() {
        // Reads the flag sum under key 69051697, truncated to int; EnsureValue computes it from
        // the font name and emphasis.
        return (int)ValueConverter2.GetNumber(FontData, StringTable5.Lookup(-844747323), 69051697, true);
    }
    public bool SetActive(bool value) {
        IsActive = value;
        return value;
    }
    public override string GetText() {
        return Content;
    }
    public bool GetIsLocked() {
        return IsLocked;
    }
    /// <summary>
    /// True for the first node in its horizontal chain.
    /// </summary>
    public bool HasNoLeft() {
        return PreviousNode == null;
    }
    public bool SetLocked(bool value) {
        IsLocked = value;
        return value;
    }
    public bool GetEndsWithMark() {
        return EndsWithMark;
    }
    public bool GetStartsWithMark() {
        return StartsWithMark;
    }
    public bool HasStyle() {
        return Style != null;
    }
    public bool HasNoBaseline() {
        // Exact comparison with the -1 sentinel written by InitializeNode.
        return BaselineOffset == -1d;
    }
    /// <summary>
    /// Returns the cached buffer when one exists, otherwise builds it once from FontName,
    /// IsEmphasized, IsCapped, height and colour. A null FontName returns null and leaves FontData
    /// null, so the next call tries again.
    /// </summary>
    public object EnsureValue() {
        if (FontData != null) {
            // Catches emphasis set after the buffer was built: a stored flag sum below 4 gets 4
            // added, so 1 becomes 5. A sum of 4 or more is left alone, and clearing IsEmphasized
            // later does not lower it.
            if (IsEmphasized && (int)ValueConverter2.GetNumber(FontData, StringTable5.Lookup(-844747323), 69051697, true) < 4) {
                object data = FontData;
                ValueConverter2.SetNumber(data, StringTable5.Lookup(-844747323), 69051697, (double)((int)ValueConverter2.GetNumber(data, StringTable5.Lookup(-844747323), 69051697, true) + 4));
            }
            return FontData;
        }
        int flags = 0;
        if (FontName == null) {
            return null;
        }
        try {
            // Flag sum: +1 if the lower-cased font name contains any of three table strings, +2
            // for a fourth string, +4 when emphasized. A name matching the first group with
            // emphasis on gives 5.
            if (TextHelper.IndexOf(FontName.ToLowerInvariant(), StringTable5.Lookup(-844295361), default(Tolerance<int>)) > -1 || (TextHelper.IndexOf(FontName.ToLowerInvariant(), StringTable5.Lookup(-843736987), default(Tolerance<int>)) > -1 || TextHelper.IndexOf(FontName.ToLowerInvariant(), StringTable5.Lookup(-843736983), default(Tolerance<int>)) > -1)) {
                flags += 1;
            }
            if (TextHelper.IndexOf(FontName.ToLowerInvariant(), StringTable5.Lookup(-844748461), default(Tolerance<int>)) > -1) {
                flags += 2;
            }
            if (IsEmphasized) {
                flags += 4;
            }
        } catch (System.Exception ex) {
            ExceptionCapture.LastException = ex;
            if (!(ExceptionWrapper.FromObject(ex).GetExceptionObject() is string)) {
                throw;
            }
        }
        // Size is the height times SizeFactor unless the node is hidden, floored at 1, then passed
        // through DoubleComparer.RoundToHalf. A height of 1 on a visible node gives 0.87, which
        // the floor raises to 1.
        double size = GetHeight();
        if (!IsHidden) {
            size *= SizeFactor;
        }
        size = System.Math.Max(size, 1d);
        double roundedSize = DoubleComparer.RoundToHalf(size);
        string resolvedName = FileTypeResolver.Resolve(FontName);
        ColorSpec color = new ColorSpec((string)null, new Tolerance<int>(ColorValue, true));
        // Keys and values are matched by position, so each array must keep the same order as its
        // partner.
        int[] objectKeys = new int[] { 706732572, 741163617, 1247572323, 1266519994 };
        object[] objectValues = new object[] { false, false, color, resolvedName };
        int[] numberKeys = new int[] { 69051697, 1280549057 };
        double[] numberValues = new double[] { flags, roundedSize };
        FontData = new DataBuffer(objectKeys, objectValues, numberKeys, numberValues);
        // Capped nodes have their stored size floored and limited to 11: 14.5 becomes 11, 9.5
        // becomes 9.
        if (IsCapped) {
            int capped = (int)System.Math.Floor(System.Math.Min(ValueConverter2.GetNumber(FontData, StringTable5.Lookup(-844729154), 1280549057, true), 11d));
            ValueConverter2.SetNumber(FontData, StringTable5.Lookup(-844729154), 1280549057, (double)capped);
        }
        return FontData;
    }
    /// <summary>
    /// Builds or reuses this node's buffer, then requires equal size, equal font-name text and
    /// equal integer flag sum with the given value; any difference returns false.
    /// </summary>
    public bool MatchesValue(object value) {
        object own = EnsureValue();
        if (ValueConverter2.GetNumber(value, StringTable5.Lookup(-844729154), 1280549057, true) == ValueConverter2.GetNumber(own, StringTable5.Lookup(-844729154), 1280549057, true)) {
            if (ValueConverter2.ToText(ValueConverter2.GetValue(value, StringTable5.Lookup(-844868247), 1266519994, true)) == ValueConverter2.ToText(ValueConverter2.GetValue(own, StringTable5.Lookup(-844868247), 1266519994, true)) && (int)ValueConverter2.GetNumber(value, StringTable5.Lookup(-844747323), 69051697, true) == (int)ValueConverter2.GetNumber(own, StringTable5.Lookup(-844747323), 69051697, true)) {
                return true;
            }
        }
        return false;
    }
    public void BumpRevision() {
        Revision++;
    }
    public int GetRevision() {
        return Revision;
    }
    /// <summary>
    /// Strict test: Top and Bottom must be exactly equal, the font names equal as strings and
    /// emphasis the same. other must not be null.
    /// </summary>
    public bool IsEquivalentTo(SegmentNode other) {
        if (Top != other.Top) {
            return false;
        }
        if (Bottom != other.Bottom) {
            return false;
        }
        if (FontName == other.FontName) {
            return IsEmphasized == other.IsEmphasized;
        }
        return false;
    }
    public int SetOrder(int value) {
        Order = value;
        return value;
    }
    public int GetOrder() {
        return Order;
    }
    public double ComputeBaselineSum() {
        // Uses BaselineOffset as is, so an unset node contributes -1.
        return GetBaseY() + BaselineOffset;
    }
    /// <summary>
    /// Average width per character, (Left - Right) / length, computed once and cached. Left 110,
    /// Right 50 and 6 characters give 10. Empty text leaves 0, and a result of 0 is recomputed on
    /// every call.
    /// </summary>
    public double ComputeWidth() {
        if (CachedWidth == 0d && GetLength() > 0) {
            CachedWidth = (Left - Right) / GetLength();
        }
        return CachedWidth;
    }
    public int GetRank() {
        return Rank;
    }
    public int SetRank(int value) {
        Rank = value;
        return value;
    }
    public double ComputeOffset() {
        // Right minus LeftOffset; with LeftOffset still at -1 the result is Right + 1.
        return Right - LeftOffset;
    }
    public string GetLastChar() {
        // Index length - 1 has no empty-text guard here; IsLastCharDifferent checks for empty text
        // before calling it.
        return CharAt(GetLength() - 1);
    }
    public string GetFirstChar() {
        return CharAt(0);
    }
    /// <summary>
    /// True when lower-casing the last character changes it: "A" gives true, while "a" or "1" give
    /// false. Empty text gives false.
    /// </summary>
    public bool IsLastCharDifferent() {
        if (GetText() == string.Empty) {
            return false;
        }
        return GetLastChar().ToLowerInvariant() != GetLastChar();
    }
    public bool IsFirstCharDifferent() {
        if (GetText() == string.Empty) {
            return false;
        }
        return GetFirstChar().ToLowerInvariant() != GetFirstChar();
    }
    /// <summary>
    /// Looser than IsEquivalentTo: the same font name and emphasis, but Bottom and Top need only
    /// agree within 1 percent by DoubleComparer.IsWithinPercent.
    /// </summary>
    public bool IsDuplicateOf(SegmentNode other) {
        if (FontName != other.FontName) {
            return false;
        }
        if (IsEmphasized != other.IsEmphasized) {
            return false;
        }
        if (DoubleComparer.IsWithinPercent(Bottom, other.Bottom, 1d) && DoubleComparer.IsWithinPercent(Top, other.Top, 1d)) {
            return true;
        }
        return false;
    }
    /// <summary>
    /// Folds this node into other, which survives with the combined text, box and links; this
    /// node's own fields are left unchanged. The surviving vertical links are the higher upper
    /// neighbour and the lower lower neighbour, and each adopted neighbour is pointed back at
    /// other.
    /// </summary>
    public void MergeInto(SegmentNode other) {
        if (UpperLink != null && other.UpperLink != null) {
            // When both have an upper neighbour, other adopts this node's one only if its Top is
            // greater; with only this node having one, it is always adopted.
            if (UpperLink.Top > other.UpperLink.Top) {
                other.UpperLink = UpperLink;
                other.UpperLink.LowerLink = other;
            }
        } else if (UpperLink != null) {
            other.UpperLink = UpperLink;
            other.UpperLink.LowerLink = other;
        }
        if (LowerLink != null && other.LowerLink != null) {
            // The lower side is the mirror image: adopt this node's lower neighbour when its
            // Bottom is smaller, or when other has none.
            if (LowerLink.Bottom < other.LowerLink.Bottom) {
                other.LowerLink = LowerLink;
                other.LowerLink.UpperLink = other;
            }
        } else if (LowerLink != null) {
            other.LowerLink = LowerLink;
            other.LowerLink.UpperLink = other;
        }
        // The node with the larger Right comes second in the text. With other.Right 10 and this
        // Right 40, other's text is followed by this node's, and other takes over this node's
        // NextNode; otherwise this text goes first and other takes this node's PreviousNode.
        if (Right > other.Right) {
            other.SetText(ValueConverter2.Concat(other.GetText(), GetText()));
            other.NextNode = NextNode;
            if (other.NextNode != null) {
                other.NextNode.PreviousNode = other;
            }
        } else {
            other.SetText(ValueConverter2.Concat(GetText(), other.GetText()));
            other.PreviousNode = PreviousNode;
            if (other.PreviousNode != null) {
                other.PreviousNode.NextNode = other;
            }
        }
        // The merged box keeps the smaller Right, larger Left, larger Top and smaller Bottom of
        // the two.
        other.Right = System.Math.Min(Right, other.Right);
        other.Left = System.Math.Max(Left, other.Left);
        other.Top = System.Math.Max(other.Top, Top);
        other.Bottom = System.Math.Min(other.Bottom, Bottom);
        // Space counts add up, and EndsWithMark is copied from this node.
        other.SpaceCount += SpaceCount;
        other.EndsWithMark = EndsWithMark;
        // other's index takes this node's index right value, and its level drops by one.
        other.GetIndex().SetRight(GetIndex().GetRight());
        BoundingBox7 index = other.GetIndex();
        index.SetLevel(index.GetLevel() - 1);
    }
    /// <summary>
    /// After the base reset and Index.ResetFields, all four links are cleared so the node is
    /// detached from both chains.
    /// </summary>
    public override void InitializeCollections() {
        base.InitializeCollections();
        Index.ResetFields();
        UpperLink = null;
        LowerLink = null;
        PreviousNode = null;
        NextNode = null;
    }
    /// <summary>
    /// Text form of the node: content, the four edges, four Index values, LeftOffset and
    /// BaselineOffset, joined with separators from the string table. ToString returns the same
    /// text.
    /// </summary>
    public string BuildKey() {
        string key = ValueConverter2.Concat(Content, StringTable5.Lookup(-843736963));
        key = ValueConverter2.Concat(ValueConverter2.Concat(key, ValueConverter2.ToText(Right)), StringTable5.Lookup(-844748075));
        key = ValueConverter2.Concat(ValueConverter2.Concat(key, ValueConverter2.ToText(Left)), StringTable5.Lookup(-843737085));
        key = ValueConverter2.Concat(ValueConverter2.Concat(key, ValueConverter2.ToText(Bottom)), StringTable5.Lookup(-844748075));
        key = ValueConverter2.Concat(ValueConverter2.Concat(key, ValueConverter2.ToText(Top)), StringTable5.Lookup(-843737080));
        key = ValueConverter2.Concat(ValueConverter2.Concat(key, ValueConverter2.ToText(Index.GetMode())), StringTable5.Lookup(-843737064));
        key = ValueConverter2.Concat(ValueConverter2.Concat(key, ValueConverter2.ToText(Index.GetBottom())), StringTable5.Lookup(-843737042));
        key = ValueConverter2.Concat(ValueConverter2.Concat(key, ValueConverter2.ToText(Index.GetRight())), StringTable5.Lookup(-843737036));
        key = ValueConverter2.Concat(ValueConverter2.Concat(key, ValueConverter2.ToText(Index.GetDepth())), StringTable5.Lookup(-843737030));
        key = ValueConverter2.Concat(ValueConverter2.Concat(key, ValueConverter2.ToText(LeftOffset)), StringTable5.Lookup(-844753871));
        return ValueConverter2.Concat(key, ValueConverter2.ToText(BaselineOffset));
    }
    /// <summary>
    /// Counts the single-character substrings of the current text that equal one table string.
    /// Unlike SpaceCount, which is set at construction and merge, this is recounted on every call.
    /// </summary>
    public int CountSpaces() {
        int count = 0;
        int length = GetText().Length;
        int index = 0;
        while (index < length) {
            int current = index++;
            if (TextHelper.Substring(GetText(), current, new Tolerance<int>(1, true)) == StringTable5.Lookup(-844756260)) {
                count++;
            }
        }
        return count;
    }
    /// <summary>
    /// Feeds the text through six successive TextHelper.Split calls on table strings, each time
    /// taking GetAttribute(string.Empty) of the result, and reports blank only when what remains is
    /// the empty string.
    /// </summary>
    public bool IsBlank(string text) {
        string rest = TextHelper.Split(text, StringTable5.Lookup(-844756260)).GetAttribute(string.Empty);
        rest = TextHelper.Split(rest, StringTable5.Lookup(-844753803)).GetAttribute(string.Empty);
        rest = TextHelper.Split(rest, StringTable5.Lookup(-843740282)).GetAttribute(string.Empty);
        rest = TextHelper.Split(rest, StringTable5.Lookup(-843739789)).GetAttribute(string.Empty);
        rest = TextHelper.Split(rest, StringTable5.Lookup(-844753847)).GetAttribute(string.Empty);
        rest = TextHelper.Split(rest, StringTable5.Lookup(-844753817)).GetAttribute(string.Empty);
        return rest == string.Empty;
    }
    /// <summary>
    /// Applies IsBlank to the first character only; empty text gives false.
    /// </summary>
    public bool HasBlankPrefix() {
        if (GetText() == string.Empty) {
            return false;
        }
        return IsBlank(CharAt(0));
    }
    /// <summary>
    /// True when either edge character passes IsBlank.
    /// </summary>
    public bool HasMarkerEdge() {
        if (HasBlankPrefix()) {
            return true;
        }
        return CheckEndsWithMark();
    }
    /// <summary>
    /// Applies IsBlank to the last character only; empty text gives false.
    /// </summary>
    public bool CheckEndsWithMark() {
        if (GetText() == string.Empty) {
            return false;
        }
        return IsBlank(CharAt(GetLength() - 1));
    }
    /// <summary>
    /// Compares the last character with text and has no empty-text guard.
    /// </summary>
    public bool EndsWithText(string text) {
        return CharAt(GetLength() - 1) == text;
    }
    /// <summary>
    /// Header and suppressed nodes never count as blank. Other nodes run IsBlank on Content once
    /// and memoize the result in IsEmpty. Nothing here clears EmptyChecked, so text changed
    /// afterwards, as by MergeInto, keeps the first answer.
    /// </summary>
    public override bool ComputeIsBlank() {
        if (IsHeader || IsSuppressed) {
            return false;
        }
        if (!EmptyChecked) {
            IsEmpty = IsBlank(Content);
            EmptyChecked = true;
        }
        return IsEmpty;
    }
    /// <summary>
    /// Allows slack of 30 percent of the per-character width and of the height. With width 10 and
    /// height 20 the margins are 3 and 6, so it needs Right + 3 &gt; other.Right, Left &lt;
    /// other.Left + 3, Top &lt; other.Top + 6 and Bottom + 6 &gt; other.Bottom.
    /// </summary>
    public bool OverlapsWith(BoundingBox3 other) {
        double widthMargin = ComputeWidth() * 0.3;
        double heightMargin = GetHeight() * 0.3;
        if (Right + widthMargin > other.Right) {
            if (Left < other.Left + widthMargin && Top < other.Top + heightMargin && Bottom + heightMargin > other.Bottom) {
                return true;
            }
        }
        return false;
    }
    /// <summary>
    /// Numeric setter keyed by id. Integer fields are truncated by the cast, id 804866274 stores
    /// the boxed double itself in FontData, and the input value is returned unchanged. Ids
    /// 1661995026 and 1403052784 go through SetOrder and SetRank, with the same effect as the
    /// direct ids.
    /// </summary>
    public override double SetNumberField(string name, int id, double value, bool handleProperties) {
        switch (id) {
        case 1226124274:
            Order = (int)value;
            return value;
        case 692801232:
            Rank = (int)value;
            return value;
        case 804866274:
            FontData = value;
            return value;
        case 351612895:
            Padding = value;
            return value;
        case 413646354:
            SpaceCount = (int)value;
            return value;
        case 1091047965:
            Aux6 = value;
            return value;
        case 596131813:
            Aux3 = value;
            return value;
        case 733816577:
            Aux2 = value;
            return value;
        case 752860985:
            LeftOffset = value;
            return value;
        case 1280891594:
            Revision = (int)value;
            return value;
        case 1610220617:
            CachedWidth = value;
            return value;
        case 1661995026:
            SetOrder((int)value);
            return value;
        case 1403052784:
            SetRank((int)value);
            return value;
        case 1648268671:
            Aux5 = value;
            return value;
        case 1906789959:
            Aux4 = value;
            return value;
        case 1328889934:
            Aux1 = value;
            return value;
        case 1441913094:
            BaselineOffset = value;
            return value;
        case 1968336750:
            StoredWidth = value;
            return value;
        default:
            return base.SetNumberField(name, id, value, handleProperties);
        }
    }
    /// <summary>
    /// Object setter keyed by id. Scalars pass through ValueConverter2 conversions, while Style,
    /// Owner and the link fields are cast directly, so a value of the wrong type throws
    /// InvalidCastException. The original, unconverted value is returned.
    /// </summary>
    public override object SetField(string name, int id, object value, bool handleProperties) {
        switch (id) {
        case 692801232:
            Rank = ValueConverter2.ToInt(value);
            return value;
        case 1176775887:
            StartsWithMark = ValueConverter2.ToBool(value);
            return value;
        case 615460232:
            EndsWithMark = ValueConverter2.ToBool(value);
            return value;
        case 289900414:
            IsFlagged = ValueConverter2.ToBool(value);
            return value;
        case 804866274:
            FontData = value;
            return value;
        case 33344427:
            Style = (ScaleNode)value;
            return value;
        case 351612895:
            Padding = ValueConverter2.ToDouble(value);
            return value;
        case 869912717:
            SetLocked(ValueConverter2.ToBool(value));
            return value;
        case 296780177:
            SetActive(ValueConverter2.ToBool(value));
            return value;
        case 1102192730:
            Owner = (ChangeEvent)value;
            return value;
        case 757179436:
            IsCapped = ValueConverter2.ToBool(value);
            return value;
        case 658500337:
            IsHeader = ValueConverter2.ToBool(value);
            return value;
        case 413646354:
            SpaceCount = ValueConverter2.ToInt(value);
            return value;
        case 259006278:
            HasDigits = ValueConverter2.ToBool(value);
            return value;
        case 827012310:
            PreviousNode = (SegmentNode)value;
            return value;
        case 1091047965:
            Aux6 = ValueConverter2.ToDouble(value);
            return value;
        case 596131813:
            Aux3 = ValueConverter2.ToDouble(value);
            return value;
        case 733816577:
            Aux2 = ValueConverter2.ToDouble(value);
            return value;
        case 752860985:
            LeftOffset = ValueConverter2.ToDouble(value);
            return value;
        case 1734012273:
            IsActive = ValueConverter2.ToBool(value);
            return value;
        case 1226124274:
            Order = ValueConverter2.ToInt(value);
            return value;
        case 1280891594:
            Revision = ValueConverter2.ToInt(value);
            return value;
        case 1568802461:
            IsLocked = ValueConverter2.ToBool(value);
            return value;
        case 1610220617:
            CachedWidth = ValueConverter2.ToDouble(value);
            return value;
        case 1661995026:
            SetOrder(ValueConverter2.ToInt(value));
            return value;
        case 1403052784:
            SetRank(ValueConverter2.ToInt(value));
            return value;
        case 1250190242:
            IsEmphasized = ValueConverter2.ToBool(value);
            return value;
        case 1460957991:
            IsSuppressed = ValueConverter2.ToBool(value);
            return value;
        case 1508563967:
            IsTemporaryFont = ValueConverter2.ToBool(value);
            return value;
        case 1768212627:
            HasIdeographs = ValueConverter2.ToBool(value);
            return value;
        case 1876052816:
            HasLetters = ValueConverter2.ToBool(value);
            return value;
        case 1305748858:
            UpperLink = (SegmentNode)value;
            return value;
        case 1930102950:
            LowerLink = (SegmentNode)value;
            return value;
        case 1737495597:
            NextNode = (SegmentNode)value;
            return value;
        case 1648268671:
            Aux5 = ValueConverter2.ToDouble(value);
            return value;
        case 1906789959:
            Aux4 = ValueConverter2.ToDouble(value);
            return value;
        case 1328889934:
            Aux1 = ValueConverter2.ToDouble(value);
            return value;
        case 1441913094:
            BaselineOffset = ValueConverter2.ToDouble(value);
            return value;
        case 1968336750:
            StoredWidth = ValueConverter2.ToDouble(value);
            return value;
        default:
            return base.SetField(name, id, value, handleProperties);
        }
    }
    /// <summary>
    /// The first group returns a PropertyAccessor bound to this node, a table name and the id, one
    /// for each id that InvokeMethod also handles. The remaining ids return field values or
    /// computed results, and reading id 1372334274 runs EnsureValue, which may build FontData.
    /// </summary>
    public override object GetField(string name, int id, bool throwErrors, bool isCheck, bool handleProperties) {
        switch (id) {
        case 821229481:
            return new PropertyAccessor(this, StringTable5.Lookup(-843736884), 821229481);
        case 499027028:
            return new PropertyAccessor(this, StringTable5.Lookup(-843736860), 499027028);
        case 693176150:
            return new PropertyAccessor(this, StringTable5.Lookup(-843736847), 693176150);
        case 785840099:
            return new PropertyAccessor(this, StringTable5.Lookup(-843736938), 785840099);
        case 441095709:
            return new PropertyAccessor(this, StringTable5.Lookup(-843736914), 441095709);
        case 761599562:
            return new PropertyAccessor(this, StringTable5.Lookup(-843736767), 761599562);
        case 946786476:
            return new PropertyAccessor(this, StringTable5.Lookup(-844386471), 946786476);
        case 160201283:
            return new PropertyAccessor(this, StringTable5.Lookup(-843736705), 160201283);
        case 964116608:
            return new PropertyAccessor(this, StringTable5.Lookup(-843736823), 964116608);
        case 191053276:
            return new PropertyAccessor(this, StringTable5.Lookup(-843736785), 191053276);
        case 750726317:
            return new PropertyAccessor(this, StringTable5.Lookup(-843736606), 750726317);
        case 909387525:
            return new PropertyAccessor(this, StringTable5.Lookup(-843736473), 909387525);
        case 55277803:
            return new PropertyAccessor(this, StringTable5.Lookup(-843736463), 55277803);
        case 24800539:
            return new PropertyAccessor(this, StringTable5.Lookup(-843736562), 24800539);
        case 702244145:
            return new PropertyAccessor(this, StringTable5.Lookup(-843736520), 702244145);
        case 921485939:
            return new PropertyAccessor(this, StringTable5.Lookup(-843736363), 921485939);
        case 397645772:
            return new PropertyAccessor(this, StringTable5.Lookup(-843736346), 397645772);
        case 668514556:
            return new PropertyAccessor(this, StringTable5.Lookup(-843736333), 668514556);
        case 321911961:
            return new PropertyAccessor(this, StringTable5.Lookup(-843736436), 321911961);
        case 262188542:
            return new PropertyAccessor(this, StringTable5.Lookup(-843736396), 262188542);
        case 448112152:
            return new PropertyAccessor(this, StringTable5.Lookup(-843736303), 448112152);
        case 143608744:
            return new PropertyAccessor(this, StringTable5.Lookup(-844758839), 143608744);
        case 167351502:
            return new PropertyAccessor(this, StringTable5.Lookup(-843736126), 167351502);
        case 744608206:
            return new PropertyAccessor(this, StringTable5.Lookup(-843736103), 744608206);
        case 708018413:
            return new PropertyAccessor(this, StringTable5.Lookup(-843736074), 708018413);
        case 274717249:
            return new PropertyAccessor(this, StringTable5.Lookup(-843736185), 274717249);
        case 759849562:
            return new PropertyAccessor(this, StringTable5.Lookup(-843733939), 759849562);
        case 1605068346:
            return new PropertyAccessor(this, StringTable5.Lookup(-843737964), 1605068346);
        case 1793152572:
            return new PropertyAccessor(this, StringTable5.Lookup(-843736744), 1793152572);
        case 1695393410:
            return new PropertyAccessor(this, StringTable5.Lookup(-843739101), 1695393410);
        case 2031681826:
            return new PropertyAccessor(this, StringTable5.Lookup(-843736640), 2031681826);
        case 1519000645:
            return new PropertyAccessor(this, StringTable5.Lookup(-843736580), 1519000645);
        case 2020889759:
            return new PropertyAccessor(this, StringTable5.Lookup(-843736681), 2020889759);
        case 1273624109:
            return new PropertyAccessor(this, StringTable5.Lookup(-843736663), 1273624109);
        case 1866122169:
            return new PropertyAccessor(this, StringTable5.Lookup(-843736512), 1866122169);
        case 1311909007:
            return new PropertyAccessor(this, StringTable5.Lookup(-843736541), 1311909007);
        case 1552553950:
            return new PropertyAccessor(this, StringTable5.Lookup(-843736424), 1552553950);
        case 2005373628:
            return new PropertyAccessor(this, StringTable5.Lookup(-843736241), 2005373628);
        case 1732726325:
            return new PropertyAccessor(this, StringTable5.Lookup(-843736221), 1732726325);
        case 1572320240:
            return new PropertyAccessor(this, StringTable5.Lookup(-843736199), 1572320240);
        case 977918948:
            return new PropertyAccessor(this, StringTable5.Lookup(-843736278), 977918948);
        case 1913663996:
            return new PropertyAccessor(this, StringTable5.Lookup(-843736171), 1913663996);
        case 1903252080:
            return new PropertyAccessor(this, StringTable5.Lookup(-843736159), 1903252080);
        case 1959100646:
            return new PropertyAccessor(this, StringTable5.Lookup(-843736129), 1959100646);
        case 692801232:
            return Rank;
        case 615460232:
            return EndsWithMark;
        case 289900414:
            return IsFlagged;
        case 804866274:
            return FontData;
        case 33344427:
            return Style;
        case 430646709:
            return HasStyle();
        case 351612895:
            return Padding;
        case 370588047:
            return HasNoLeft();
        case 869912717:
            return GetIsLocked();
        case 296780177:
            return GetActive();
        case 926025450:
            return (double)GetRevision();
        case 757179436:
            return IsCapped;
        case 658500337:
            return IsHeader;
        case 413646354:
            return SpaceCount;
        case 259006278:
            return HasDigits;
        case 827012310:
            return PreviousNode;
        case 596131813:
            return Aux3;
        case 733816577:
            return Aux2;
        case 752860985:
            return LeftOffset;
        case 1734012273:
            return IsActive;
        case 1226124274:
            return Order;
        case 1176775887:
            return StartsWithMark;
        case 1280891594:
            return Revision;
        case 1568802461:
            return IsLocked;
        case 1610220617:
            return CachedWidth;
        case 1661995026:
            return GetOrder();
        case 1403052784:
            return GetRank();
        case 1372334274:
            return EnsureValue();
        case 2027524069:
            return GetStartsWithMark();
        case 1547468574:
            return GetEndsWithMark();
        case 1250190242:
            return IsEmphasized;
        case 1102192730:
            return Owner;
        case 1460957991:
            return IsSuppressed;
        case 1508563967:
            return IsTemporaryFont;
        case 1768212627:
            return HasIdeographs;
        case 1876052816:
            return HasLetters;
        case 1809675542:
            return GetFirstChar();
        case 1687458812:
            return GetLastChar();
        case 1305748858:
            return UpperLink;
        case 1930102950:
            return LowerLink;
        case 1737495597:
            return NextNode;
        case 1881058824:
            return ComputeOffset();
        case 1091047965:
            return Aux6;
        case 1648268671:
            return Aux5;
        case 1906789959:
            return Aux4;
        case 1328889934:
            return Aux1;
        case 1441913094:
            return BaselineOffset;
        case 1968336750:
            // The same id yields the computed per-character width when handleProperties is true,
            // and the stored field otherwise.
            return handleProperties ? ComputeWidth() : StoredWidth;
        case 1311884514:
            return ComputeBaselineSum();
        default:
            return base.GetField(name, id, throwErrors, isCheck, handleProperties);
        }
    }
    public override double GetNumberField(string name, int id, bool throwErrors, bool handleProperties) {
        switch (id) {
        case 1226124274:
            return Order;
        case 692801232:
            return Rank;
        case 804866274:
            return ValueConverter2.ToDouble(FontData);
        case 1280891594:
            return Revision;
        case 351612895:
            return Padding;
        case 926025450:
            return GetRevision();
        case 413646354:
            return SpaceCount;
        case 1091047965:
            return Aux6;
        case 596131813:
            return Aux3;
        case 733816577:
            return Aux2;
        case 752860985:
            return LeftOffset;
        case 1610220617:
            return CachedWidth;
        case 1661995026:
            return GetOrder();
        case 1403052784:
            return GetRank();
        case 1372334274:
            return ValueConverter2.ToDouble(EnsureValue());
        case 1881058824:
            return ComputeOffset();
        case 1648268671:
            return Aux5;
        case 1906789959:
            return Aux4;
        case 1328889934:
            return Aux1;
        case 1441913094:
            return BaselineOffset;
        case 1968336750:
            if (!handleProperties) {
                return StoredWidth;
            }
            return ComputeWidth();
        case 1311884514:
            return ComputeBaselineSum();
        default:
            return base.GetNumberField(name, id, throwErrors, handleProperties);
        }
    }
    /// <summary>
    /// Dispatches method calls by id. Three ids are forwarded by name to
    /// ValueConverter2.InvokeByName, the others call the member directly after converting or
    /// casting args[0], and the void methods MergeInto and BumpRevision return null.
    /// </summary>
    public override object InvokeMethod(string name, int id, object[] args) {
        switch (id) {
        case 143608744:
        case 1605068346:
        case 1695393410:
            return ValueConverter2.InvokeByName(this, name, args);
        case 499027028:
            return EndsWithText(ValueConverter2.ToText(args[0]));
        case 693176150:
            return CheckEndsWithMark();
        case 785840099:
            return HasMarkerEdge();
        case 441095709:
            return HasBlankPrefix();
        case 761599562:
            return IsBlank(ValueConverter2.ToText(args[0]));
        case 160201283:
            MergeInto((SegmentNode)args[0]);
            return null;
        case 191053276:
            return IsFirstCharDifferent();
        case 750726317:
            return GetFirstChar();
        case 55277803:
            return ComputeBaselineSum();
        case 24800539:
            return GetOrder();
        case 702244145:
            return IsEquivalentTo((SegmentNode)args[0]);
        case 397645772:
            BumpRevision();
            return null;
        case 668514556:
            return MatchesValue(args[0]);
        case 321911961:
            return EnsureValue();
        case 262188542:
            return HasStyle();
        case 448112152:
            return HasNoLeft();
        case 167351502:
            return SetActive(ValueConverter2.ToBool(args[0]));
        case 744608206:
            return GetValueAsInt();
        case 708018413:
            return GetValueAsRange();
        case 274717249:
            return GetFlagIsSet();
        case 759849562:
            return GetActive();
        case 821229481:
            return OverlapsWith((BoundingBox3)args[0]);
        case 1793152572:
            return CountSpaces();
        case 946786476:
            return BuildKey();
        case 964116608:
            return IsDuplicateOf((SegmentNode)args[0]);
        case 2031681826:
            return IsLastCharDifferent();
        case 1519000645:
            return GetLastChar();
        case 2020889759:
            return ComputeOffset();
        case 1273624109:
            return SetRank(ValueConverter2.ToInt(args[0]));
        case 1866122169:
            return GetRank();
        case 909387525:
            return ComputeWidth();
        case 1311909007:
            return SetOrder(ValueConverter2.ToInt(args[0]));
        case 921485939:
            return GetRevision();
        case 1552553950:
            return HasNoBaseline();
        case 2005373628:
            return GetStartsWithMark();
        case 1732726325:
            return GetEndsWithMark();
        case 1572320240:
            return SetLocked(ValueConverter2.ToBool(args[0]));
        case 977918948:
            return GetIsLocked();
        case 1913663996:
            return GetValueIsTrue();
        case 1903252080:
            return GetValueAsText();
        case 1959100646:
            return GetValueAsDouble();
        default:
            return base.InvokeMethod(name, id, args);
        }
    }
    /// <summary>
    /// Adds this class's property names from the string table first, then lets the base class
    /// append its own.
    /// </summary>
    public override void ListProperties(ElementList3<string> names) {
        names.Add(StringTable5.Lookup(-843733916));
        names.Add(StringTable5.Lookup(-843733889));
        names.Add(StringTable5.Lookup(-843734008));
        names.Add(StringTable5.Lookup(-843733981));
        names.Add(StringTable5.Lookup(-843733955));
        names.Add(StringTable5.Lookup(-843733815));
        names.Add(StringTable5.Lookup(-845009171));
        names.Add(StringTable5.Lookup(-844701826));
        names.Add(StringTable5.Lookup(-843733778));
        names.Add(StringTable5.Lookup(-843733886));
        names.Add(StringTable5.Lookup(-843733862));
        names.Add(StringTable5.Lookup(-843733837));
        names.Add(StringTable5.Lookup(-844435431));
        names.Add(StringTable5.Lookup(-843733682));
        names.Add(StringTable5.Lookup(-843733665));
        names.Add(StringTable5.Lookup(-843733650));
        names.Add(StringTable5.Lookup(-843733754));
        names.Add(StringTable5.Lookup(-843733744));
        names.Add(StringTable5.Lookup(-843733707));
        names.Add(StringTable5.Lookup(-843733565));
        names.Add(StringTable5.Lookup(-843733552));
        names.Add(StringTable5.Lookup(-843733524));
        names.Add(StringTable5.Lookup(-844735469));
        names.Add(StringTable5.Lookup(-844457616));
        names.Add(StringTable5.Lookup(-843733625));
        names.Add(StringTable5.Lookup(-843733611));
        names.Add(StringTable5.Lookup(-843733599));
        names.Add(StringTable5.Lookup(-843733581));
        names.Add(StringTable5.Lookup(-843733427));
        names.Add(StringTable5.Lookup(-843733402));
        names.Add(StringTable5.Lookup(-843733387));
        names.Add(StringTable5.Lookup(-843733499));
        names.Add(StringTable5.Lookup(-843733496));
        names.Add(StringTable5.Lookup(-843733466));
        names.Add(StringTable5.Lookup(-843733451));
        names.Add(StringTable5.Lookup(-843733298));
        names.Add(StringTable5.Lookup(-843733286));
        names.Add(StringTable5.Lookup(-843733260));
        names.Add(StringTable5.Lookup(-843733361));
        names.Add(StringTable5.Lookup(-843733339));
        names.Add(StringTable5.Lookup(-843733313));
        names.Add(StringTable5.Lookup(-843733172));
        names.Add(StringTable5.Lookup(-843733139));
        names.Add(StringTable5.Lookup(-843733237));
        names.Add(StringTable5.Lookup(-843733205));
        names.Add(StringTable5.Lookup(-843733046));
        names.Add(StringTable5.Lookup(-843733018));
        names.Add(StringTable5.Lookup(-843733007));
        names.Add(StringTable5.Lookup(-844126388));
        base.ListProperties(names);
    }
    /// <summary>
    /// Same text as BuildKey, so nodes that agree on content, edges, index values and offsets print
    /// alike.
    /// </summary>
    public override string ToString() {
        return BuildKey();
    }
}
