internal sealed partial class ExpressionParser2 : ProxyNode {
    private sealed partial class AnnotationNode : SlotPair {
        /// <summary>
        /// The getter and setter read and write cellValue55 directly, with no checks, so the getter
        /// returns whatever Checkpoint was last stored.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName]
        public override Checkpoint GetSlotValue() {
            return cellValue55;
        }
        [System.Runtime.CompilerServices.SpecialName]
        public override void SetSlotValue(Checkpoint value) {
            cellValue55 = value;
        }
    }
    /// <summary>
    /// Holds one Checkpoint, reachable only through the two overrides; until SetSlotValue is
    /// called, the getter returns the field's default.
    /// </summary>
    private sealed class ArgumentBuilder : SlotPair {
        private Checkpoint slotValue;
        [System.Runtime.CompilerServices.SpecialName]
        public override Checkpoint GetSlotValue() {
            return slotValue;
        }
        [System.Runtime.CompilerServices.SpecialName]
        public override void SetSlotValue(Checkpoint value) {
            slotValue = value;
        }
    }
    /// <summary>
    /// Carries a public Host node next to the slot. Neither accessor reads or writes Host, so
    /// callers must set it themselves.
    /// </summary>
    private sealed class SelectorListResult : SlotPair {
        public Node Host;
        private Checkpoint slotValue;
        [System.Runtime.CompilerServices.SpecialName]
        public override Checkpoint GetSlotValue() {
            return slotValue;
        }
        [System.Runtime.CompilerServices.SpecialName]
        public override void SetSlotValue(Checkpoint value) {
            slotValue = value;
        }
    }
    /// <summary>
    /// Same storage shape as SelectorListResult: callers set Host, and slotValue changes only
    /// through the overrides.
    /// </summary>
    private sealed class FourthSlot : SlotPair {
        public Node Host;
        private Checkpoint slotValue;
        [System.Runtime.CompilerServices.SpecialName]
        public override Checkpoint GetSlotValue() {
            return slotValue;
        }
        [System.Runtime.CompilerServices.SpecialName]
        public override void SetSlotValue(Checkpoint value) {
            slotValue = value;
        }
    }
    /// <summary>
    /// Same storage shape as FourthSlot; Host and slotValue are independent of each other.
    /// </summary>
    private sealed class FifthSlot : SlotPair {
        public Node Host;
        private Checkpoint slotValue;
        [System.Runtime.CompilerServices.SpecialName]
        public override Checkpoint GetSlotValue() {
            return slotValue;
        }
        [System.Runtime.CompilerServices.SpecialName]
        public override void SetSlotValue(Checkpoint value) {
            slotValue = value;
        }
    }
    /// <summary>
    /// Pairs a Host node with a Checkpoint slot; the accessors touch only the slot.
    /// </summary>
    private sealed class EqualityNoInResult : SlotPair {
        public Node Host;
        private Checkpoint slotValue;
        [System.Runtime.CompilerServices.SpecialName]
        public override Checkpoint GetSlotValue() {
            return slotValue;
        }
        [System.Runtime.CompilerServices.SpecialName]
        public override void SetSlotValue(Checkpoint value) {
            slotValue = value;
        }
    }
    /// <summary>
    /// Pairs a Host node with a Checkpoint slot; the accessors touch only the slot.
    /// </summary>
    private sealed class OperandResult : SlotPair {
        public Node Host;
        private Checkpoint slotValue;
        [System.Runtime.CompilerServices.SpecialName]
        public override Checkpoint GetSlotValue() {
            return slotValue;
        }
        [System.Runtime.CompilerServices.SpecialName]
        public override void SetSlotValue(Checkpoint value) {
            slotValue = value;
        }
    }
    /// <summary>
    /// Differs from its siblings by carrying an ItemBase3 Provider instead of a Node; the slot
    /// accessors ignore Provider.
    /// </summary>
    private sealed class ClassResult : SlotPair {
        public ItemBase3 Provider;
        private Checkpoint slotValue;
        [System.Runtime.CompilerServices.SpecialName]
        public override Checkpoint GetSlotValue() {
            return slotValue;
        }
        [System.Runtime.CompilerServices.SpecialName]
        public override void SetSlotValue(Checkpoint value) {
            slotValue = value;
        }
    }
    /// <summary>
    /// Pairs a Host node with a Checkpoint slot; the accessors touch only the slot.
    /// </summary>
    private sealed class NinthSlot : SlotPair {
        public Node Host;
        private Checkpoint slotValue;
        [System.Runtime.CompilerServices.SpecialName]
        public override Checkpoint GetSlotValue() {
            return slotValue;
        }
        [System.Runtime.CompilerServices.SpecialName]
        public override void SetSlotValue(Checkpoint value) {
            slotValue = value;
        }
    }
    /// <summary>
    /// Sets up a table-driven state machine by pointing the inherited fields at static tables of
    /// ExpressionParser2. Every instance therefore reads the same table objects, and the
    /// constructor stores the owning parser for the base class to use.
    /// </summary>
    protected sealed class DefaultTableConfig : StateMachineBase {
        public DefaultTableConfig(ParserBase parser) {
            ownerParser = parser;
            parserId = 88;
            fallbackStates = ExpressionParser2.ShortTable11;
            acceptStates = ExpressionParser2.ShortTable12;
            minChars = ExpressionParser2.CharTable05;
            maxChars = ExpressionParser2.CharTable06;
            accepts = ExpressionParser2.ShortTable13;
            stateOffsets = ExpressionParser2.ShortTable14;
            transitions = ExpressionParser2.ShortTable15;
        }
    }
    /// <summary>
    /// Carries a SlotContext next to the slot; the accessors never touch Context.
    /// </summary>
    private sealed class DeclarationListNode : SlotPair {
        public SlotContext Context;
        private Checkpoint slotValue;
        [System.Runtime.CompilerServices.SpecialName]
        public override Checkpoint GetSlotValue() {
            return slotValue;
        }
        [System.Runtime.CompilerServices.SpecialName]
        public override void SetSlotValue(Checkpoint value) {
            slotValue = value;
        }
    }
    /// <summary>
    /// Carries an IPropertyHolder Source next to the slot; the accessors never touch Source.
    /// </summary>
    private sealed class EleventhSlot : SlotPair {
        public IPropertyHolder Source;
        private Checkpoint slotValue;
        [System.Runtime.CompilerServices.SpecialName]
        public override Checkpoint GetSlotValue() {
            return slotValue;
        }
        [System.Runtime.CompilerServices.SpecialName]
        public override void SetSlotValue(Checkpoint value) {
            slotValue = value;
        }
    }
    /// <summary>
    /// Pairs a Host node with a Checkpoint slot; the accessors touch only the slot.
    /// </summary>
    private sealed class BitwiseAndNoInResult : SlotPair {
        public Node Host;
        private Checkpoint slotValue;
        [System.Runtime.CompilerServices.SpecialName]
        public override Checkpoint GetSlotValue() {
            return slotValue;
        }
        [System.Runtime.CompilerServices.SpecialName]
        public override void SetSlotValue(Checkpoint value) {
            slotValue = value;
        }
    }
}
/// <summary>
/// Keeps a table of link entries indexed by ushort, in which entry 0 doubles as the list head, and
/// an optional range mode that scales match lengths by a numerator/denominator pair held on the
/// cursor.
/// </summary>
internal sealed class MatchStateEncoder : ExpressionBuilder2 {
    /// <summary>
    /// Supplies the Target spacing that BeginRange reads and ShiftWindow rewrites.
    /// </summary>
    private NestedLevel ownerState;
    /// <summary>
    /// Gate for every range method below: only BeginRange sets it, ShiftWindow clears it when the
    /// numerator is zero, and each range method returns early while it is false.
    /// </summary>
    private bool rangeActive;
    /// <summary>
    /// Offset added to the current symbol to find its entry in LoadCurrentLink. RebuildOffsets sets
    /// it, ResetLinks zeroes it, and WriteCurrentState/LoadState persist it.
    /// </summary>
    private int linkBase;
    /// <summary>
    /// Index of the entry whose children give symbol weights; 0 means none, and LoadSymbol then
    /// falls back to the option weights.
    /// </summary>
    private int currentLink;
    /// <summary>
    /// The three values that stats 3, 4 and 5 must still equal when TryEncodeMatch runs; BeginRange
    /// fills them.
    /// </summary>
    private readonly int[] expectedStats = new int[3];
    /// <summary>
    /// Indexed by (int)MatchKind in RecordCosts and by the index passed to SaveRangeState, so both
    /// need values from 0 to 3.
    /// </summary>
    private readonly int[] savedNumerators = new int[4];
    private readonly int[] savedDenominators = new int[4];
    internal MatchStateEncoder() {
    }
    [System.Runtime.CompilerServices.SpecialName]
    protected override ushort GetFreeHead() {
        return GetLinks()[(ushort)0].Sibling;
    }
    [System.Runtime.CompilerServices.SpecialName]
    protected override void SetFreeHead(ushort head) {
        GetLinks()[(ushort)0].Sibling = head;
    }
    [System.Runtime.CompilerServices.SpecialName]
    protected override NestedLevel GetOwnerState() {
        return ownerState;
    }
    [System.Runtime.CompilerServices.SpecialName]
    protected override void SetOwnerState(NestedLevel state) {
        ownerState = state;
    }
    /// <summary>
    /// Range mode starts only when scaling is on, the target has a positive amount and unit, and
    /// stats 3 to 5 start at zero.
    /// </summary>
    protected override void BeginRange() {
        if (GetOptions().GetScale() <= 0) {
            return;
        }
        Spacing2 target = ownerState.Target;
        if (target.Primary.Amount <= 0 || (int)target.Primary.Unit <= 0) {
            return;
        }
        if (GetInitialStats().GetStat(3) != 0 || GetInitialStats().GetStat(4) != 0 || GetInitialStats().GetStat(5) != 0) {
            return;
        }
        rangeActive = true;
        expectedStats[0] = 0;
        expectedStats[1] = 0;
        expectedStats[2] = 0;
        // The unit works as a 1-based index into expectedStats. For example, unit 2 with amount
        // 150 gives {0, 150, 0}.
        expectedStats[(int)target.Primary.Unit - 1] = target.Primary.Amount;
    }
    /// <summary>
    /// Puts an opening marker for every open level at the front of tokens, then replays the
    /// original tokens' markers into levels. The result is the number of markers inserted, which
    /// lets the caller shift its indexes.
    /// </summary>
    protected override int InsertPendingTokens(System.Collections.Generic.List<Node2> tokens, int count, System.Collections.Generic.List<ListLevelKind> levels) {
        if (!GetOptions().HasListMarkers()) {
            return 0;
        }
        int levelCount = levels.Count;
        System.Collections.Generic.List<Node2> markers = new System.Collections.Generic.List<Node2>();
        // Collected from the innermost level outward and then reversed, so the final order is
        // levels[0] first. For levels [A, B], the front becomes A-open, B-open.
        for (int i = levelCount - 1; i >= 0; i--) {
            markers.Add(new MarkerItem(0, MarkerItem.ToOpening(levels[i])));
        }
        markers.Reverse();
        tokens.InsertRange(0, markers);
        // levelCount was captured before the loop, so any levels that EmitDelayedToken pushes do
        // not move the bounds. With 2 levels and count 3, the loop scans the shifted originals at
        // indices 2 to 4.
        for (int i = levelCount; i < count + levelCount; i++) {
            if (tokens[i].GetNodeKind() == NodeKind4.Marker) {
                EmitDelayedToken((MarkerItem)tokens[i], levels);
            }
        }
        return levelCount;
    }
    /// <summary>
    /// An opening marker pushes its level. A closing marker pops only when the top level matches
    /// its kind, so a closing marker on an empty or mismatched stack leaves levels unchanged.
    /// </summary>
    protected override void EmitDelayedToken(MarkerItem marker, System.Collections.Generic.List<ListLevelKind> levels) {
        if (!marker.IsClosing()) {
            levels.Add(MarkerItem.FromLevel(marker.Level));
            return;
        }
        if (levels.Count > 0 && levels[levels.Count - 1] == marker.GetListKind()) {
            levels.RemoveAt(levels.Count - 1);
        }
    }
    protected override void SkipPadding(System.Collections.Generic.List<Node2> tokens, ref int index) {
    }
    /// <summary>
    /// The break goes in right after the current token, and index is left on the inserted break so
    /// the caller continues past it.
    /// </summary>
    protected override void AppendBlockEnd(System.Collections.Generic.List<Node2> tokens, ref int index) {
        index = index + 1;
        tokens.Insert(index, NestedLevel.CreateNested(GetOptions().GetDefaultSpacing(), Mode3.Break));
    }
    /// <summary>
    /// Puts markers for the open levels, innermost first, at position without changing levels.
    /// Levels [A, B] insert B then A. Returns 0 when markers are off or nothing is open.
    /// </summary>
    protected override int InsertBatch(System.Collections.Generic.List<Node2> tokens, int position, System.Collections.Generic.List<ListLevelKind> levels) {
        if (!GetOptions().HasListMarkers()) {
            return 0;
        }
        int levelCount = levels.Count;
        if (levelCount == 0) {
            return 0;
        }
        System.Collections.Generic.List<Node2> markers = new System.Collections.Generic.List<Node2>();
        for (int i = levelCount - 1; i >= 0; i--) {
            markers.Add(new MarkerItem(0, levels[i]));
        }
        tokens.InsertRange(position, markers);
        return levelCount;
    }
    /// <summary>
    /// values[0] holds the largest valid index, and lengths above it are clamped. With values {3,
    /// 10, 20, 30}, a length of 7 reads index 3 and yields 30. Only the upper end is clamped.
    /// </summary>
    protected override int GetNextLength(int length) {
        CodeTable2 table = GetOptions().GetLengthCodes();
        if (table == null) {
            return GetOptions().GetDefaultLength();
        }
        int index = length;
        if (index > table.GetValues()[0]) {
            index = table.GetValues()[0];
        }
        return table.GetValues()[index];
    }
    /// <summary>
    /// Uses the distance end - start as the index. Without a table, only adjacent positions
    /// (distance 1) get a nonzero length.
    /// </summary>
    protected override int GetLongMatchLength(int end, int start) {
        CodeTable2 table = GetOptions().GetLongLengthCodes();
        if (table != null) {
            int index = end - start;
            if (index > table.GetValues()[0]) {
                index = table.GetValues()[0];
            }
            return table.GetValues()[index];
        }
        if (end == start + 1) {
            return GetOptions().GetAdjacentLength();
        }
        return 0;
    }
    /// <summary>
    /// The index is the distance minus one, so start 4 and end 6 read values[1]. Without a table,
    /// only that distance-2 case returns a default, chosen by alternate.
    /// </summary>
    protected override int GetGapLength(int start, int end, bool alternate) {
        CodeTable2 table = alternate ? GetOptions().GetAltGapCodes() : GetOptions().GetGapCodes();
        if (table != null) {
            int index = end - start - 1;
            if (index > table.GetValues()[0]) {
                index = table.GetValues()[0];
            }
            return table.GetValues()[index];
        }
        if (start + 2 == end) {
            if (!alternate) {
                return GetOptions().GetDefaultGap();
            }
            return GetOptions().GetDefaultAltGap();
        }
        return 0;
    }
    /// <summary>
    /// An entry counts as valid only when its Symbol equals the current symbol. With linkBase 300
    /// and symbol 65, entry 365 is checked; a mismatch leaves currentLink at 0.
    /// </summary>
    internal override void LoadCurrentLink() {
        if (GetLinks()[(ushort)(linkBase + GetCurrentSymbol())].Symbol != GetCurrentSymbol()) {
            currentLink = 0;
            return;
        }
        currentLink = GetLinks()[(ushort)(linkBase + GetCurrentSymbol())].Next;
    }
    /// <summary>
    /// Clears the cursor's ratio only in range mode, leaving cursors untouched otherwise.
    /// </summary>
    protected override void ResetRangeState(ExpressionBuilder2.MatchCursor cursor) {
        if (!rangeActive) {
            return;
        }
        cursor.Numerator = 0;
        cursor.Denominator = 0;
    }
    /// <summary>
    /// Levels 4 and above leave odd unchanged; lower levels set it from parity, so level 3 gives
    /// true and level 2 gives false.
    /// </summary>
    protected override void CheckLiteralTail(MarkerItem marker, ref bool odd) {
        if ((int)marker.Level >= 4) {
            return;
        }
        odd = SafeIntMath.IsOdd((int)marker.Level);
    }
    /// <summary>
    /// Non-markers fail the as-cast and fall through to 1, as do markers below level 4.
    /// </summary>
    protected override int ClassifyToken(Node2 token) {
        MarkerItem marker = token as MarkerItem;
        if (marker != null && (int)marker.Level >= 4) {
            return -1;
        }
        return 1;
    }
    /// <summary>
    /// Always writes into slot 0. With a current link, the child entry at currentLink + symbol
    /// supplies the weight only if its Symbol matches, otherwise 0; with no link, the option weight
    /// is cast to ushort.
    /// </summary>
    private void LoadSymbol(int symbol) {
        int slot = 0;
        ushort weight;
        if (currentLink != 0) {
            if (GetLinks()[(ushort)(currentLink + symbol)].Symbol == symbol) {
                weight = GetLinks()[(ushort)(currentLink + symbol)].Weight;
            } else {
                weight = 0;
            }
        } else {
            weight = (ushort)GetOptions().GetSymbolWeight(symbol);
        }
        SetSlot((byte)slot, weight);
    }
    /// <summary>
    /// A zero weight means no literal. Kind 2 is chosen when the weight equals the symbol or the
    /// literal mode is positive; otherwise kind is 1.
    /// </summary>
    protected override bool TryReadLiteral(int symbol, ref int kind) {
        LoadSymbol(symbol);
        if (GetSlot(0) == 0) {
            return false;
        }
        if (GetSlot(0) == symbol || GetOptions().GetLiteralMode() > 0) {
            kind = 2;
            return true;
        }
        kind = 1;
        return true;
    }
    /// <summary>
    /// Reports an end, with kind 3, when the symbol has no weight or the marker is 63; otherwise
    /// kind is left unchanged.
    /// </summary>
    protected override bool TryReadEnd(int symbol, byte marker, ref int kind) {
        LoadSymbol(symbol);
        if (GetSlot(0) == 0 || marker == 63) {
            kind = 3;
            return true;
        }
        return false;
    }
    /// <summary>
    /// Copies whatever LoadSymbol last put in slot 0, so it is only meaningful after a LoadSymbol
    /// call.
    /// </summary>
    protected override void WriteSymbol(byte slot, int symbol) {
        SetSlot(slot, GetSlot(0));
    }
    /// <summary>
    /// Markers at level 4 or above weigh 4, and every other token weighs 1.
    /// </summary>
    protected override int ClassifyTokenWeight(Node2 token) {
        MarkerItem marker = token as MarkerItem;
        if (marker != null && (int)marker.Level >= 4) {
            return 4;
        }
        return 1;
    }
    /// <summary>
    /// A zero numerator turns range mode off until BeginRange runs again. Otherwise the offset
    /// moves by numerator minus denominator, and the primary amount is zeroed while its unit is
    /// kept: offset 10, numerator 5, denominator 3 gives 12.
    /// </summary>
    protected override void ShiftWindow(ExpressionBuilder2.MatchCursor cursor) {
        if (!rangeActive) {
            return;
        }
        int numerator = cursor.Numerator;
        if (numerator == 0) {
            rangeActive = false;
            return;
        }
        ownerState.Target = new Spacing2(ownerState.Target.Offset + numerator - cursor.Denominator, 0, ownerState.Target.Primary.Unit, ownerState.Target.Secondary.Amount, ownerState.Target.Secondary.Unit);
    }
    /// <summary>
    /// Copies the pair that RecordCosts stored under index back into the cursor.
    /// </summary>
    protected override void SaveRangeState(ExpressionBuilder2.MatchCursor cursor, int index) {
        if (!rangeActive) {
            return;
        }
        cursor.Numerator = savedNumerators[index];
        cursor.Denominator = savedDenominators[index];
    }
    /// <summary>
    /// Writes a label, the numerator, a separator chosen by alternate, and then the denominator,
    /// all through the options' printer.
    /// </summary>
    protected override void PrintRangeState(ExpressionBuilder2.MatchCursor cursor, bool alternate) {
        if (!rangeActive) {
            return;
        }
        DocumentPrinter printer = GetOptions().GetPrinter().AppendText(StringTable5.Lookup(-843659579)).AppendFixed(cursor.Numerator);
        string separator;
        if (alternate) {
            separator = StringTable5.Lookup(-843659567);
        } else {
            separator = StringTable5.Lookup(-843659573);
        }
        printer.AppendText(separator).AppendFixed(cursor.Denominator);
    }
    /// <summary>
    /// Scales a base length from the current stats by the cursor's ratio and the scale option, then
    /// maps it to a code and a MatchKind. In range mode, a false return leaves code and kind
    /// untouched.
    /// </summary>
    protected override bool TryEncodeMatch(bool enabled, ExpressionBuilder2.MatchCursor cursor, ref ushort code, ref ExpressionBuilder2.MatchKind kind, ref int length, ref int limit) {
        if (!rangeActive) {
            return false;
        }
        int maxLength = limit;
        // limit is zeroed before any of the early exits that follow, so those returns report 0; it
        // gets back its entry value only once a positive base length is found.
        limit = 0;
        if (!enabled) {
            return false;
        }
        // The numerator's sign picks the direction, and the denominator must be positive for the
        // division.
        if (cursor.Numerator == 0 || cursor.Denominator <= 0) {
            return false;
        }
        // Stats 3 to 5 must still equal the values BeginRange recorded, or nothing is encoded.
        if (GetCurrentStats().GetStat(3) != expectedStats[0] || GetCurrentStats().GetStat(4) != expectedStats[1] || GetCurrentStats().GetStat(5) != expectedStats[2]) {
            return false;
        }
        // Growing (a positive numerator) scales stat 2, and shrinking scales stat 6.
        length = cursor.Numerator > 0 ? GetCurrentStats().GetStat(2) : GetCurrentStats().GetStat(6);
        if (length <= 0) {
            return false;
        }
        limit = maxLength;
        bool overflow = false;
        // The bound 1073741823 is 2^30 - 1. Base 200 with ratio 3/2 gives 300, and a scale of 500
        // then gives 150; scaling by the option applies only below 1000.
        length = SafeIntMath.MulDivBounded(length, cursor.Numerator, cursor.Denominator, 1073741823, ref overflow);
        if (GetOptions().GetScale() < 1000) {
            length = SafeIntMath.MulDivBounded(length, GetOptions().GetScale(), 1000, 1073741823, ref overflow);
        }
        if (overflow) {
            // On overflow, the length saturates to the bound, with the sign taken from the
            // numerator.
            length = cursor.Numerator > 0 ? 1073741823 : -1073741823;
        }
        if (length > 0) {
            if (length > limit) {
                length = limit;
            }
            // Past these fixed thresholds, the result is code 10000 with kind Large, and
            // ComputeCube is skipped.
            if (length > 7230584 && GetCurrentStats().GetStat(2) < 1663497) {
                code = 10000;
                kind = ExpressionBuilder2.MatchKind.Large;
                return true;
            }
            // The code is cast to ushort. Codes above 99 are Large, 13 to 99 are Medium, and 12 or
            // less are Small.
            code = (ushort)SafeIntMath.ComputeCube(length, GetCurrentStats().GetStat(2));
            if (code > 12) {
                kind = code > 99 ? ExpressionBuilder2.MatchKind.Large : ExpressionBuilder2.MatchKind.Medium;
            } else {
                kind = ExpressionBuilder2.MatchKind.Small;
            }
            return true;
        }
        if (length < 0) {
            // The shrink is clamped so its magnitude never exceeds stat 6, the base it was scaled
            // from.
            if (-length > GetCurrentStats().GetStat(6)) {
                length = -GetCurrentStats().GetStat(6);
            }
            code = (ushort)SafeIntMath.ComputeCube(-length, GetCurrentStats().GetStat(6));
            kind = code > 12 ? ExpressionBuilder2.MatchKind.NegativeLarge : ExpressionBuilder2.MatchKind.Small;
            return true;
        }
        // A scaled length of exactly zero still returns true, with code and kind left as they came
        // in.
        return true;
    }
    /// <summary>
    /// reset clears direction first, so the bound becomes 0. Otherwise the bound is stat 2 when
    /// growing and stat 6 when shrinking.
    /// </summary>
    protected override void UpdateLengthBounds(bool reset, ref int bound, ref int direction) {
        if (!rangeActive) {
            return;
        }
        if (reset) {
            direction = 0;
        }
        bound = direction > 0 ? GetCurrentStats().GetStat(2) : direction < 0 ? GetCurrentStats().GetStat(6) : 0;
    }
    /// <summary>
    /// Stores the pair under the kind's index for SaveRangeState to restore. The parameters arrive
    /// denominator first.
    /// </summary>
    protected override void RecordCosts(ExpressionBuilder2.MatchKind kind, int denominator, int numerator) {
        if (!rangeActive) {
            return;
        }
        savedNumerators[(int)kind] = numerator;
        savedDenominators[(int)kind] = denominator;
    }
    /// <summary>
    /// When restarted at the start, weights come from the options instead of the table.
    /// </summary>
    internal override void RefreshLinks() {
        if (GetOptions().IsRestarted() && IsAtStart()) {
            currentLink = 0;
            return;
        }
        LoadCurrentLink();
    }
    /// <summary>
    /// Finds or inserts the node for the current symbol in the Key-ordered sibling chain from entry
    /// 0. It then rewrites that node's child chain with one entry per symbol whose weight is
    /// positive, reusing existing children in order before allocating new ones.
    /// </summary>
    internal override void RebuildLinkTable() {
        ushort symbol = GetCurrentSymbol();
        bool first = false;
        ushort next = 0;
        ushort previous;
        do {
            previous = next;
            next = GetLinks()[previous].Sibling;
        } while (next > 0 && symbol > GetLinks()[next].Key);
        if (next == 0 || symbol < GetLinks()[next].Key) {
            next = AllocateLink(next, previous, symbol, first);
        }
        previous = next;
        next = GetLinks()[previous].Child;
        first = true;
        symbol = 0;
        for (; symbol <= 255; symbol++) {
            int weight = GetOptions().GetSymbolWeight(symbol);
            // & binds tighter than ||, so symbol 255 is also written when nothing has been written
            // yet; the child chain is therefore never empty. The weight is stored as a byte.
            if (weight > 0 || symbol == 255 & first) {
                if (next == 0) {
                    next = AllocateLink(next, previous, symbol, first);
                } else {
                    GetLinks()[next].Key = (byte)symbol;
                }
                GetLinks()[next].Weight = (byte)weight;
                previous = next;
                next = GetLinks()[previous].Sibling;
                first = false;
            }
        }
        if (first) {
            GetLinks()[previous].Child = 0;
            return;
        }
        // Cuts the chain after the last entry written, which drops any leftover children from the
        // earlier contents.
        GetLinks()[previous].Sibling = 0;
    }
    /// <summary>
    /// Zeroing the free head and linkBase leaves the table contents in place; InitializeTable is
    /// what clears entries.
    /// </summary>
    protected override void ResetLinks() {
        SetFreeHead(0);
        linkBase = 0;
    }
    /// <summary>
    /// On first use, entries 0 to 256 are cleared and the count is set to 256. Later calls release
    /// both chains, then follow Next pointers from entry 0, clearing entries until an index exceeds
    /// the count.
    /// </summary>
    protected override void InitializeTable() {
        ExpressionBuilder2.LinkEntry empty = new ExpressionBuilder2.LinkEntry();
        if (GetLinkCount() == 0) {
            for (ushort i = 0; i <= 256; i++) {
                GetLinks()[i] = empty;
            }
            SetLinkCount(256);
        } else {
            if (GetFreeHead() > 0) {
                ReleaseLinks(GetFreeHead());
            }
            if (GetSecondaryHead() > 0) {
                ReleaseLinks(GetSecondaryHead());
            }
            ushort index = 0;
            do {
                ushort next = GetLinks()[index].Next;
                GetLinks()[index] = empty;
                index = next;
            } while (index <= GetLinkCount());
        }
        // Entry 0 always ends with Symbol 63, after every other entry has been cleared.
        GetLinks()[(ushort)0].Symbol = 63;
    }
    /// <summary>
    /// The free head is replaced by the head returned from CopyLinks.
    /// </summary>
    protected override void SetCurrentSymbol() {
        SetFreeHead(CopyLinks(GetFreeHead()));
    }
    /// <summary>
    /// Runs only when both heads are set. Each byte maps to itself plus 2 (0 to 2, 255 to 257), and
    /// the links are indexed and numbered before linkBase reads the free head's offset.
    /// </summary>
    protected override void RebuildOffsets() {
        if (GetFreeHead() <= 0) {
            return;
        }
        if (GetSecondaryHead() <= 0) {
            return;
        }
        for (ushort i = 0; i <= 255; i++) {
            GetSymbolMap()[(byte)i] = (ushort)(i + 2);
            continue;
        }
        IndexLinks(GetFreeHead());
        NumberLinks(GetFreeHead());
        linkBase = GetLinkOffsets()[GetFreeHead()];
    }
    /// <summary>
    /// Only linkBase is persisted, and LoadState reads the same single Int32 back, so the two must
    /// stay in step.
    /// </summary>
    protected override void WriteCurrentState(RecordWriter3 writer) {
        writer.WriteInt32(linkBase);
    }
    protected override void LoadState(BinaryDataReader reader) {
        linkBase = reader.ReadInt32();
    }
}
/// <summary>
/// Wraps an arbitrary value as an exception object. The message is a fixed lookup string when the
/// value is null and the formatted value otherwise.
/// </summary>
internal sealed class DynamicValueNode : ExceptionWrapper {
    public object Value;
    public DynamicValueNode(object value, ExceptionWrapper inner, object context) : base(value == null ? StringTable5.Lookup(-844753787) : ObjectFormatter.Format(value), inner == null ? null : inner, context == null ? null : context) {
        Value = value;
    }
    public override object GetExceptionObject() {
        return Value;
    }
    /// <summary>
    /// A write whose hash is 834174833 replaces Value, boxing the double; writes with any other
    /// hash go to the base class.
    /// </summary>
    public override double SetNumberField(string name, int hash, double value, bool strict) {
        int key = hash;
        if (key == 834174833) {
            Value = value;
            return value;
        }
        return base.SetNumberField(name, hash, value, strict);
    }
    /// <summary>
    /// Same hash check as SetNumberField, but the object is stored as given.
    /// </summary>
    public override object SetField(string name, int hash, object value, bool strict) {
        int key = hash;
        if (key == 834174833) {
            Value = value;
            return value;
        }
        return base.SetField(name, hash, value, strict);
    }
    /// <summary>
    /// Hash 834174833 returns Value. Hash 1825849507 returns a new PropertyAccessor bound to this
    /// node on every call. Any other hash goes to the base.
    /// </summary>
    public override object GetField(string name, int hash, bool strict, bool own, bool accessor) {
        int key = hash;
        if (key != 834174833) {
            if (key == 1825849507) {
                return new PropertyAccessor(this, StringTable5.Lookup(-843928057), 1825849507);
            }
        } else {
            return Value;
        }
        return base.GetField(name, hash, strict, own, accessor);
    }
    /// <summary>
    /// The value is read through ValueConverter2.ToNumber, whatever type it holds.
    /// </summary>
    public override double GetNumberField(string name, int hash, bool strict, bool own) {
        int key = hash;
        if (key == 834174833) {
            return (double)ValueConverter2.ToNumber(Value);
        }
        return base.GetNumberField(name, hash, strict, own);
    }
    /// <summary>
    /// This node's own property name comes before the names the base class lists.
    /// </summary>
    public override void ListProperties(ElementList3<string> names) {
        names.Add(StringTable5.Lookup(-844755475));
        base.ListProperties(names);
    }
}
internal static partial class EmbeddedResourceResolver {
    /// <summary>
    /// Set once in the static constructor; it serves both as the filter for requests and as the
    /// lock object in EnsureEntries.
    /// </summary>
    private static readonly System.Reflection.Assembly ownAssembly;
    /// <summary>
    /// Built once under the lock, then read without it; volatile makes the finished dictionary
    /// visible to other threads.
    /// </summary>
    private static volatile System.Collections.Generic.Dictionary<string, EmbeddedResourceResolver.AssemblyEntry> entries;
    /// <summary>
    /// Per-thread guard, so a resolve that starts inside ResolveResource on the same thread returns
    /// null instead of recursing.
    /// </summary>
    [System.ThreadStatic]
    private static bool resolving;
    static EmbeddedResourceResolver() {
        ownAssembly = typeof(EmbeddedResourceResolver).Assembly;
    }
    /// <summary>
    /// Every call adds another handler to the current domain's ResourceResolve event.
    /// </summary>
    internal static void RegisterResourceResolver() {
        System.AppDomain.CurrentDomain.ResourceResolve += new System.ResolveEventHandler(OnResourceResolve);
    }
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    private static System.Reflection.Assembly OnResourceResolve(object sender, System.ResolveEventArgs args) {
        if (args.RequestingAssembly != ownAssembly) {
            return null;
        }
        if (resolving) {
            return null;
        }
        return ResolveResource(args.Name);
    }
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    private static System.Reflection.Assembly ResolveResource(string name) {
        System.Reflection.Assembly result;
        resolving = true;
        try {
            EnsureEntries();
            EmbeddedResourceResolver.AssemblyEntry entry;
            if (entries.TryGetValue(name, out entry)) {
                result = entry.GetAssembly();
            } else {
                result = null;
            }
        } finally {
            resolving = false;
        }
        return result;
    }
    /// <summary>
    /// Double-checked lock: the outer test skips locking once the table exists, and the inner test
    /// stops a second thread from building it again.
    /// </summary>
    private static void EnsureEntries() {
        if (entries != null) {
            return;
        }
        System.Reflection.Assembly lockObject = ownAssembly;
        System.Threading.Monitor.Enter(lockObject);
        try {
            if (entries == null) {
                string map = StringTable5.Lookup(-843907981);
                // Groups are split on ':', and parts within a group on '|'. The first part names
                // the assembly and the rest are resource names that share one entry, so
                // "A|r1|r2:B|r3" maps r1 and r2 to A and r3 to B. A repeated resource name makes
                // Add throw.
                string[] groups = map.Split(new char[]{':'});
                int groupCount = groups.Length;
                System.Collections.Generic.Dictionary<string, EmbeddedResourceResolver.AssemblyEntry> table = new System.Collections.Generic.Dictionary<string, EmbeddedResourceResolver.AssemblyEntry>(466, System.StringComparer.Ordinal);
                for (int i = 0; i != groupCount; i++) {
                    string[] parts = groups[i].Split(new char[]{'|'});
                    EmbeddedResourceResolver.AssemblyEntry entry = new EmbeddedResourceResolver.AssemblyEntry(parts[0]);
                    int partCount = parts.Length;
                    for (int j = 1; j != partCount; j++) {
                        table.Add(parts[j], entry);
                    }
                }
                // The table is published only after it is fully built, so readers outside the lock
                // never see a partial dictionary.
                entries = table;
            }
        } finally {
            System.Threading.Monitor.Exit(lockObject);
        }
    }
    private sealed partial class AssemblyEntry {
        private readonly string assemblyName;
        /// <summary>
        /// Volatile, so an assembly cached by one thread is visible to others.
        /// </summary>
        private volatile System.Reflection.Assembly assembly;
        internal AssemblyEntry(string name) {
            assemblyName = name;
        }
        /// <summary>
        /// An assembly that is already loaded wins; otherwise it is loaded by name through
        /// Assembly.Load, which throws if that fails.
        /// </summary>
        private static System.Reflection.Assembly LoadAssembly(string name) {
            System.Reflection.Assembly found = AssemblyLookup.FindLoaded(name);
            if (found != null) {
                return found;
            }
            return System.Reflection.Assembly.Load(name);
        }
    }
}
