/// <summary>
/// Holds six unrelated internal types that share no state. A lookup table pairs single values or
/// value ranges with a status flag and often a replacement sequence. A document node builds its
/// header, source and body in its constructor, writes its content to a file, writer or stream,
/// hands out cursors and enumerators over its subtree, and moves certain trailing children up a
/// level; a URL rule accepts everything. A static helper shifts multiword bit arrays, splits
/// numbers into two factors with Pollard's rho and Euclid's GCD, and divides little-endian 32-bit
/// word arrays. A glyph table fills its entries through two registered parsing callbacks, and a
/// record list exposes its items by index and as a copied array.
/// </summary>
internal sealed class PresentationFormTable : RangeTableBase<PresentationFormTable> {
    /// <summary>
    /// Builds a new array on every call. Entries run in ascending order without gaps: a
    /// single-value comparer covers one value, and a range starts right after the previous entry
    /// and ends just before the next, as 65093–65094 sits between 65092 and 65095.
    /// </summary>
    protected override ResolvedBinding[] BuildEntries() {
        // Replacement sequences hold one or two values: 65161 through 65164 all map to 1574, and
        // 65269–65270 map to the pair 1604, 1570. Disallowed entries and the lone single Valid
        // entry carry none, while the Valid range 65093–65094 carries a nullable JoiningType2
        // instead. Two keys, 65082 and 65118, map to the same value 12309.
        return new ResolvedBinding[]{new ResolvedBinding(new IndexComparer(65082), EntryFlags.Mapped, new int[]{12309}), new ResolvedBinding(new IndexComparer(65083), EntryFlags.Mapped, new int[]{12304}), new ResolvedBinding(new IndexComparer(65084), EntryFlags.Mapped, new int[]{12305}), new ResolvedBinding(new IndexComparer(65085), EntryFlags.Mapped, new int[]{12298}), new ResolvedBinding(new IndexComparer(65086), EntryFlags.Mapped, new int[]{12299}), new ResolvedBinding(new IndexComparer(65087), EntryFlags.Mapped, new int[]{12296}), new ResolvedBinding(new IndexComparer(65088), EntryFlags.Mapped, new int[]{12297}), new ResolvedBinding(new IndexComparer(65089), EntryFlags.Mapped, new int[]{12300}), new ResolvedBinding(new IndexComparer(65090), EntryFlags.Mapped, new int[]{12301}), new ResolvedBinding(new IndexComparer(65091), EntryFlags.Mapped, new int[]{12302}), new ResolvedBinding(new IndexComparer(65092), EntryFlags.Mapped, new int[]{12303}), new ResolvedBinding(new RangeValidator(65093, 65094), EntryFlags.Valid, new JoiningType2?(JoiningType2.Nv8)), new ResolvedBinding(new IndexComparer(65095), EntryFlags.DisallowedStd3Mapped, new int[]{91}), new ResolvedBinding(new IndexComparer(65096), EntryFlags.DisallowedStd3Mapped, new int[]{93}), new ResolvedBinding(new RangeValidator(65097, 65100), EntryFlags.DisallowedStd3Mapped, new int[]{32, 773}), new ResolvedBinding(new RangeValidator(65101, 65103), EntryFlags.DisallowedStd3Mapped, new int[]{95}), new ResolvedBinding(new IndexComparer(65104), EntryFlags.DisallowedStd3Mapped, new int[]{44}), new ResolvedBinding(new IndexComparer(65105), EntryFlags.Mapped, new int[]{12289}), new ResolvedBinding(new IndexComparer(65106), EntryFlags.Disallowed), new ResolvedBinding(new IndexComparer(65107), EntryFlags.Disallowed), new ResolvedBinding(new IndexComparer(65108), EntryFlags.DisallowedStd3Mapped, new int[]{59}), new ResolvedBinding(new IndexComparer(65109), EntryFlags.DisallowedStd3Mapped, new int[]{58}), new ResolvedBinding(new IndexComparer(65110), EntryFlags.DisallowedStd3Mapped, new int[]{63}), new ResolvedBinding(new IndexComparer(65111), EntryFlags.DisallowedStd3Mapped, new int[]{33}), new ResolvedBinding(new IndexComparer(65112), EntryFlags.Mapped, new int[]{8212}), new ResolvedBinding(new IndexComparer(65113), EntryFlags.DisallowedStd3Mapped, new int[]{40}), new ResolvedBinding(new IndexComparer(65114), EntryFlags.DisallowedStd3Mapped, new int[]{41}), new ResolvedBinding(new IndexComparer(65115), EntryFlags.DisallowedStd3Mapped, new int[]{123}), new ResolvedBinding(new IndexComparer(65116), EntryFlags.DisallowedStd3Mapped, new int[]{125}), new ResolvedBinding(new IndexComparer(65117), EntryFlags.Mapped, new int[]{12308}), new ResolvedBinding(new IndexComparer(65118), EntryFlags.Mapped, new int[]{12309}), new ResolvedBinding(new IndexComparer(65119), EntryFlags.DisallowedStd3Mapped, new int[]{35}), new ResolvedBinding(new IndexComparer(65120), EntryFlags.DisallowedStd3Mapped, new int[]{38}), new ResolvedBinding(new IndexComparer(65121), EntryFlags.DisallowedStd3Mapped, new int[]{42}), new ResolvedBinding(new IndexComparer(65122), EntryFlags.DisallowedStd3Mapped, new int[]{43}), new ResolvedBinding(new IndexComparer(65123), EntryFlags.Mapped, new int[]{45}), new ResolvedBinding(new IndexComparer(65124), EntryFlags.DisallowedStd3Mapped, new int[]{60}), new ResolvedBinding(new IndexComparer(65125), EntryFlags.DisallowedStd3Mapped, new int[]{62}), new ResolvedBinding(new IndexComparer(65126), EntryFlags.DisallowedStd3Mapped, new int[]{61}), new ResolvedBinding(new IndexComparer(65127), EntryFlags.Disallowed), new ResolvedBinding(new IndexComparer(65128), EntryFlags.DisallowedStd3Mapped, new int[]{92}), new ResolvedBinding(new IndexComparer(65129), EntryFlags.DisallowedStd3Mapped, new int[]{36}), new ResolvedBinding(new IndexComparer(65130), EntryFlags.DisallowedStd3Mapped, new int[]{37}), new ResolvedBinding(new IndexComparer(65131), EntryFlags.DisallowedStd3Mapped, new int[]{64}), new ResolvedBinding(new RangeValidator(65132, 65135), EntryFlags.Disallowed), new ResolvedBinding(new IndexComparer(65136), EntryFlags.DisallowedStd3Mapped, new int[]{32, 1611}), new ResolvedBinding(new IndexComparer(65137), EntryFlags.Mapped, new int[]{1600, 1611}), new ResolvedBinding(new IndexComparer(65138), EntryFlags.DisallowedStd3Mapped, new int[]{32, 1612}), new ResolvedBinding(new IndexComparer(65139), EntryFlags.Valid), new ResolvedBinding(new IndexComparer(65140), EntryFlags.DisallowedStd3Mapped, new int[]{32, 1613}), new ResolvedBinding(new IndexComparer(65141), EntryFlags.Disallowed), new ResolvedBinding(new IndexComparer(65142), EntryFlags.DisallowedStd3Mapped, new int[]{32, 1614}), new ResolvedBinding(new IndexComparer(65143), EntryFlags.Mapped, new int[]{1600, 1614}), new ResolvedBinding(new IndexComparer(65144), EntryFlags.DisallowedStd3Mapped, new int[]{32, 1615}), new ResolvedBinding(new IndexComparer(65145), EntryFlags.Mapped, new int[]{1600, 1615}), new ResolvedBinding(new IndexComparer(65146), EntryFlags.DisallowedStd3Mapped, new int[]{32, 1616}), new ResolvedBinding(new IndexComparer(65147), EntryFlags.Mapped, new int[]{1600, 1616}), new ResolvedBinding(new IndexComparer(65148), EntryFlags.DisallowedStd3Mapped, new int[]{32, 1617}), new ResolvedBinding(new IndexComparer(65149), EntryFlags.Mapped, new int[]{1600, 1617}), new ResolvedBinding(new IndexComparer(65150), EntryFlags.DisallowedStd3Mapped, new int[]{32, 1618}), new ResolvedBinding(new IndexComparer(65151), EntryFlags.Mapped, new int[]{1600, 1618}), new ResolvedBinding(new IndexComparer(65152), EntryFlags.Mapped, new int[]{1569}), new ResolvedBinding(new RangeValidator(65153, 65154), EntryFlags.Mapped, new int[]{1570}), new ResolvedBinding(new RangeValidator(65155, 65156), EntryFlags.Mapped, new int[]{1571}), new ResolvedBinding(new RangeValidator(65157, 65158), EntryFlags.Mapped, new int[]{1572}), new ResolvedBinding(new RangeValidator(65159, 65160), EntryFlags.Mapped, new int[]{1573}), new ResolvedBinding(new RangeValidator(65161, 65164), EntryFlags.Mapped, new int[]{1574}), new ResolvedBinding(new RangeValidator(65165, 65166), EntryFlags.Mapped, new int[]{1575}), new ResolvedBinding(new RangeValidator(65167, 65170), EntryFlags.Mapped, new int[]{1576}), new ResolvedBinding(new RangeValidator(65171, 65172), EntryFlags.Mapped, new int[]{1577}), new ResolvedBinding(new RangeValidator(65173, 65176), EntryFlags.Mapped, new int[]{1578}), new ResolvedBinding(new RangeValidator(65177, 65180), EntryFlags.Mapped, new int[]{1579}), new ResolvedBinding(new RangeValidator(65181, 65184), EntryFlags.Mapped, new int[]{1580}), new ResolvedBinding(new RangeValidator(65185, 65188), EntryFlags.Mapped, new int[]{1581}), new ResolvedBinding(new RangeValidator(65189, 65192), EntryFlags.Mapped, new int[]{1582}), new ResolvedBinding(new RangeValidator(65193, 65194), EntryFlags.Mapped, new int[]{1583}), new ResolvedBinding(new RangeValidator(65195, 65196), EntryFlags.Mapped, new int[]{1584}), new ResolvedBinding(new RangeValidator(65197, 65198), EntryFlags.Mapped, new int[]{1585}), new ResolvedBinding(new RangeValidator(65199, 65200), EntryFlags.Mapped, new int[]{1586}), new ResolvedBinding(new RangeValidator(65201, 65204), EntryFlags.Mapped, new int[]{1587}), new ResolvedBinding(new RangeValidator(65205, 65208), EntryFlags.Mapped, new int[]{1588}), new ResolvedBinding(new RangeValidator(65209, 65212), EntryFlags.Mapped, new int[]{1589}), new ResolvedBinding(new RangeValidator(65213, 65216), EntryFlags.Mapped, new int[]{1590}), new ResolvedBinding(new RangeValidator(65217, 65220), EntryFlags.Mapped, new int[]{1591}), new ResolvedBinding(new RangeValidator(65221, 65224), EntryFlags.Mapped, new int[]{1592}), new ResolvedBinding(new RangeValidator(65225, 65228), EntryFlags.Mapped, new int[]{1593}), new ResolvedBinding(new RangeValidator(65229, 65232), EntryFlags.Mapped, new int[]{1594}), new ResolvedBinding(new RangeValidator(65233, 65236), EntryFlags.Mapped, new int[]{1601}), new ResolvedBinding(new RangeValidator(65237, 65240), EntryFlags.Mapped, new int[]{1602}), new ResolvedBinding(new RangeValidator(65241, 65244), EntryFlags.Mapped, new int[]{1603}), new ResolvedBinding(new RangeValidator(65245, 65248), EntryFlags.Mapped, new int[]{1604}), new ResolvedBinding(new RangeValidator(65249, 65252), EntryFlags.Mapped, new int[]{1605}), new ResolvedBinding(new RangeValidator(65253, 65256), EntryFlags.Mapped, new int[]{1606}), new ResolvedBinding(new RangeValidator(65257, 65260), EntryFlags.Mapped, new int[]{1607}), new ResolvedBinding(new RangeValidator(65261, 65262), EntryFlags.Mapped, new int[]{1608}), new ResolvedBinding(new RangeValidator(65263, 65264), EntryFlags.Mapped, new int[]{1609}), new ResolvedBinding(new RangeValidator(65265, 65268), EntryFlags.Mapped, new int[]{1610}), new ResolvedBinding(new RangeValidator(65269, 65270), EntryFlags.Mapped, new int[]{1604, 1570}), new ResolvedBinding(new RangeValidator(65271, 65272), EntryFlags.Mapped, new int[]{1604, 1571}), new ResolvedBinding(new RangeValidator(65273, 65274), EntryFlags.Mapped, new int[]{1604, 1573})};
    }
}
/// <summary>
/// A document-scoped tree node that owns a header built around itself, a body, and the parser it
/// came from; it serializes through WriteContent and reports itself to visitors as a list.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[Scope(ElementKind.Document)]
internal sealed class Exporter : TreeNode18 {
    /// <summary>
    /// Created in the constructor with this node passed in; like the other two fields it is set
    /// only there, through a private setter.
    /// </summary>
    private ObjectFactory9 header;
    private LazySequenceFactory body;
    private MarkdownParser source;
    /// <summary>
    /// The three setters run inside the disposable scope returned by SubscribeByIndex, so that
    /// scope ends only after header, source and body are all assigned; the base receives null.
    /// </summary>
    private Exporter(MarkdownParser a, ServiceHost b) : base(null) {
        using (SubscriptionFactory2.SubscriptionHelpers.SubscribeByIndex(this, a, 10)) {
            SetHeader(new ObjectFactory9(this));
            SetSource(a);
            SetBody(new LazySequenceFactory());
        }
    }
    [System.Runtime.CompilerServices.SpecialName]
    internal override string GetNodeName() {
        return StringDecoder2.GetString(1580267561);
    }
    public ObjectFactory9 GetHeader() {
        return header;
    }
    private void SetHeader(ObjectFactory9 a) {
        header = a;
    }
    internal LazySequenceFactory GetBody() {
        return body;
    }
    private void SetBody(LazySequenceFactory a) {
        body = a;
    }
    internal MarkdownParser GetSource() {
        return source;
    }
    private void SetSource(MarkdownParser a) {
        source = a;
    }
    /// <summary>
    /// File.Create makes or truncates the file. Disposing the StreamWriter flushes buffered text,
    /// then the outer using closes the file, so the file is complete on return. The writer uses
    /// StreamWriter's default encoding, UTF-8 without a byte order mark.
    /// </summary>
    public void SaveToFile(string a) {
        using (System.IO.FileStream fileStream = System.IO.File.Create(a)) {
            using (System.IO.StreamWriter writer = new System.IO.StreamWriter((System.IO.Stream)fileStream)) {
                this.WriteTo((System.IO.TextWriter)writer);
            }
        }
    }
    /// <summary>
    /// Writes to the caller's writer without flushing or disposing it; the caller keeps ownership.
    /// </summary>
    public void WriteTo(System.IO.TextWriter a) {
        this.WriteContent(a);
    }
    /// <summary>
    /// The explicit Flush pushes buffered text into the stream before the NotifyingTextWriter is
    /// disposed.
    /// </summary>
    public void WriteTo(System.IO.Stream a) {
        using (NotifyingTextWriter writer = new NotifyingTextWriter(a)) {
            this.WriteContent(writer);
            writer.Flush();
        }
    }
    /// <summary>
    /// Double dispatch: visitors reach this node through their list overload, not a
    /// document-specific one.
    /// </summary>
    public override void Accept(NodeVisitor7 visitor) {
        visitor.VisitList(this);
    }
    /// <summary>
    /// The overloads fill in defaults: a lone ValueProvider uses this node as root, a lone node
    /// uses ValueProvider.Default, and the two-argument form builds the enumerator. CreateCursor
    /// below follows the same pattern.
    /// </summary>
    public StepEnumerator CreateSegment(ValueProvider a) {
        return this.CreateSegment(this, a);
    }
    public StepEnumerator CreateSegment(TreeNode18 a) {
        return this.CreateSegment(a, ValueProvider.Default);
    }
    public StepEnumerator CreateSegment(TreeNode18 a, ValueProvider b) {
        return new StepEnumerator(a, b);
    }
    public TreeCursor CreateCursor(ValueProvider a) {
        return this.CreateCursor(this, a);
    }
    public TreeCursor CreateCursor(TreeNode18 a) {
        return this.CreateCursor(a, ValueProvider.Default);
    }
    public TreeCursor CreateCursor(TreeNode18 a, ValueProvider b) {
        return new TreeCursor(a, b);
    }
    /// <summary>
    /// Walks the subtree and lifts a ComScriptObject out of its container when it is that
    /// container's last child, re-inserting it into the grandparent through InsertAfterOrAppend
    /// with the container's next sibling. Because a move changes the tree under the cursor, the
    /// cursor is set back to the last unmoved node so AdvanceToNext resumes from there.
    /// </summary>
    internal void ApplyPendingChanges() {
        using (TreeCursor cursor = this.CreateCursor(this, ValueProvider.Default)) {
            // Last node visited and left in place; still null if a move happens before any node is
            // kept, and the cursor is then reset with null.
            TreeNode18 previous = null;
            while (cursor.AdvanceToNext() != null) {
                ComScriptObject current = cursor.GetCurrent() as ComScriptObject;
                if (current != null) {
                    HandlerAdapter adapter = current.Parent() as HandlerAdapter;
                    // A HandlerAdapter qualifies only under a ParentChainChecker and with more
                    // than one child; a sole child stays put because it is both first and last
                    // child.
                    if (adapter != null && current == adapter.LastChild() && adapter.LastChild() != adapter.FirstChild() && adapter.Parent() is ParentChainChecker) {
                        adapter.Parent().InsertAfterOrAppend(current, adapter.NextSibling());
                        cursor.SetCurrent(previous);
                        continue;
                    }
                    // Reached when the adapter rule did not apply: a ComScriptObject ending a
                    // ParentChainChecker moves up beside it, with no child-count condition.
                    ParentChainChecker checker = current.Parent() as ParentChainChecker;
                    if (checker != null && current == checker.LastChild()) {
                        checker.Parent().InsertAfterOrAppend(current, checker.NextSibling());
                        cursor.SetCurrent(previous);
                        continue;
                    }
                }
                // Only nodes left in place become the rewind point; moved nodes never do.
                previous = cursor.GetCurrent();
            }
        }
    }
}
/// <summary>
/// Matches returns true for every argument, null included, without reading it.
/// </summary>
internal sealed class AcceptAllFilter3 : MatchRule {
    public override bool Matches(Url url) {
        return true;
    }
}
/// <summary>
/// Word arrays are little-endian: index 0 holds the least significant word, as a right shift moves
/// higher-index words into lower indices.
/// </summary>
internal static class WideIntegerMath {
    /// <summary>
    /// A zero count returns the input array itself; any other count returns a new array, negative
    /// counts shifting left and positive ones right.
    /// </summary>
    public static ulong[] ShiftBits(ulong[] a, int b) {
        if (b == 0) {
            return a;
        }
        if (b < 0) {
            return ShiftLeft(a, -b);
        }
        return ShiftRight(a, b);
    }
    /// <summary>
    /// The count is reduced modulo the total bit width, so shifting two words by 128 becomes 0 and
    /// returns an unchanged copy, not zeros; an empty array makes the modulus zero and throws
    /// DivideByZeroException. Bits shifted below index 0 are dropped and the top is zero-filled.
    /// </summary>
    public static ulong[] ShiftRight(ulong[] a, int b) {
        if (b < 0) {
            return ShiftLeft(a, -b);
        }
        int i;
        int length = a.Length;
        b %= length << 6;
        int bitShift;
        ulong[] result;
        int target;
        // Example with two words and a shift of 68: wordShift is 1 and bitShift 4, so result[0] =
        // a[1] >> 4, a[0] falls off, and result[1] stays 0.
        int wordShift = b >> 6;
        bitShift = b & 63;
        result = new ulong[length];
        for (i = 0; i < length; i++) {
            target = i - wordShift;
            if (target >= 0) {
                result[target] |= a[i] >> bitShift;
                // C# masks a 64-bit shift count to six bits, so without this guard a[i + 1] << 64
                // would OR in the whole word instead of nothing.
                if (bitShift > 0 && i + 1 < length) {
                    result[target] |= a[i + 1] << 64 - bitShift;
                }
            }
        }
        return result;
    }
    /// <summary>
    /// Mirror of ShiftRight with the same modulo rule: words move to higher indices, bits past the
    /// last word are lost and the low end is zero-filled.
    /// </summary>
    public static ulong[] ShiftLeft(ulong[] a, int b) {
        if (b < 0) {
            return ShiftRight(a, -b);
        }
        int i;
        int length = a.Length;
        b %= length << 6;
        int bitShift;
        ulong[] result;
        int target;
        int wordShift = b >> 6;
        bitShift = b & 63;
        result = new ulong[length];
        for (i = 0; i < length; i++) {
            target = i + wordShift;
            if (target < length) {
                result[target] |= a[i] << bitShift;
                // Same guard as the right shift: a[i - 1] >> 64 would otherwise be the whole word,
                // not zero.
                if (bitShift > 0 && i - 1 >= 0) {
                    result[target] |= a[i - 1] >> 64 - bitShift;
                }
            }
        }
        return result;
    }
    /// <summary>
    /// Converts to BigNumber, splits there, and converts both parts back.
    /// </summary>
    public static void SplitFactors(this UnsignedBigNumber a, out UnsignedBigNumber b, out UnsignedBigNumber c) {
        BigNumber first, second;
        SplitFactors((BigNumber)a, out first, out second);
        b = (UnsignedBigNumber)first;
        c = (UnsignedBigNumber)second;
    }
    /// <summary>
    /// Divides out one found factor and orders the pair so b is the smaller: for 8051, FindFactor
    /// returns 97, c is 83, and the swap gives b = 83, c = 97. If the search returns a itself, the
    /// result is b = 1, c = a.
    /// </summary>
    public static void SplitFactors(this BigNumber a, out BigNumber b, out BigNumber c) {
        b = FindFactor(a);
        c = a / b;
        if (b > c) {
            BigNumber swap = b;
            b = c;
            c = swap;
        }
    }
    /// <summary>
    /// Pollard's rho with x*x + 1 modulo a: from 2, slow takes one step and fast two each round,
    /// and their distance is tested against a by GCD. For 8051 the pairs are (5, 26), (26, 7474),
    /// (677, 871); gcd(194, 8051) is 97. If slow meets fast, gcd(0, a) is a, which is returned.
    /// </summary>
    public static BigNumber FindFactor(BigNumber a) {
        System.Func<BigNumber, BigNumber, BigNumber> step = (value, modulus) => (value * value + (BigNumber)1) % modulus;
        BigNumber slow = (BigNumber)2;
        BigNumber fast = (BigNumber)2;
        while (true) {
            slow = step(slow, a);
            fast = step(step(fast, a), a);
            // Subtracting the smaller from the larger keeps the GCD argument non-negative.
            BigNumber factor = GreatestCommonDivisor(slow > fast ? slow - fast : fast - slow, a);
            if (factor > (BigNumber)1) {
                return factor;
            }
        }
    }
    /// <summary>
    /// Euclid's algorithm by repeated remainder; gcd(a, 0) returns a at once, and gcd(0, b) becomes
    /// gcd(b, 0) after one pass. The signed overload below runs the same loop.
    /// </summary>
    public static UnsignedBigNumber GreatestCommonDivisor(this UnsignedBigNumber a, UnsignedBigNumber b) {
        while (true) {
            if (b == (UnsignedBigNumber)0) {
                return a;
            }
            UnsignedBigNumber remainder = a % b;
            a = b;
            b = remainder;
        }
    }
    public static BigNumber GreatestCommonDivisor(this BigNumber a, BigNumber b) {
        while (true) {
            if (b == (BigNumber)0) {
                return a;
            }
            BigNumber remainder = a % b;
            a = b;
            b = remainder;
        }
    }
    /// <summary>
    /// Halves the search window: tests the top 16, 8, 4, 2 and 1 bits, shifting up and adding the
    /// width whenever the tested part is zero. For a = 1: 16 + 8 + 4 + 2 + 1 = 31. The divide
    /// passes the nonzero top word of a divisor with at least two used words.
    /// </summary>
    private static int CountLeadingZeros(uint a) {
        int c = 0;
        if ((a & 4294901760u) == 0) {
            a <<= 16;
            c += 16;
        }
        if ((a & 4278190080u) == 0) {
            a <<= 8;
            c += 8;
        }
        if ((a & 4026531840u) == 0) {
            a <<= 4;
            c += 4;
        }
        if ((a & 3221225472u) == 0) {
            a <<= 2;
            c += 2;
        }
        if ((a & 2147483648u) == 0) {
            c += 1;
        }
        return c;
    }
    /// <summary>
    /// Copies the first b words of a into c shifted left by d bits (0 to 31), clears the rest of c,
    /// and stores the final carry in c[b]. d = 0 takes the copy branch since word &gt;&gt; 32 would
    /// not give zero. The divide gives the dividend a spare word for that carry; the divisor's
    /// carry is zero because d is its top word's leading-zero count.
    /// </summary>
    private static void ShiftWordsLeft(uint[] a, int b, uint[] c, int d) {
        int i;
        uint carry = 0;
        if (d > 0) {
            int backShift = 32 - d;
            for (i = 0; i < b; i++) {
                uint word = a[i];
                c[i] = (word << d) | carry;
                carry = word >> backShift;
            }
        } else {
            for (i = 0; i < b; i++) {
                c[i] = a[i];
            }
        }
        while (i < c.Length) {
            c[i++] = 0;
        }
        if (carry != 0) {
            c[b] = carry;
        }
    }
    /// <summary>
    /// Undoes a normalizing shift into a new array of equal length, walking down from the top word
    /// and moving each higher word's low bits into the top of the next lower word.
    /// </summary>
    private static void ShiftWordsRight(uint[] a, out uint[] b, int c) {
        int length = a.Length;
        b = new uint[length];
        if (c > 0) {
            int backShift = 32 - c;
            uint carry = 0;
            for (int i = length - 1; i >= 0; i--) {
                uint word = a[i];
                b[i] = (word >> c) | carry;
                carry = word << backShift;
            }
        } else {
            for (int i = 0; i < length; i++) {
                b[i] = a[i];
            }
        }
    }
    /// <summary>
    /// Index of the highest nonzero word plus one, never below 1, so an all-zero array counts as
    /// one word and zero is treated as a single-word value.
    /// </summary>
    private static int GetUsedLength(uint[] a) {
        int last = a.Length - 1;
        while (last >= 0 && a[last] == 0) {
            --last;
        }
        int clamped = last < 0 ? 0 : last;
        return clamped + 1;
    }
    /// <summary>
    /// BlockCopy counts bytes, hence the length times four; an all-zero input becomes one zero
    /// word.
    /// </summary>
    private static uint[] TrimToUsed(uint[] a) {
        uint[] result = new uint[GetUsedLength(a)];
        System.Buffer.BlockCopy((System.Array)a, 0, (System.Array)result, 0, result.Length << 2);
        return result;
    }
    /// <summary>
    /// Splits a / b into quotient c and remainder d, both trimmed and never the same array as a. A
    /// one-word divisor uses short division, a longer divisor that fits uses normalized long
    /// division, and a shorter dividend gives quotient 0 and remainder a.
    /// </summary>
    public static void DivideWithRemainder(uint[] a, uint[] b, out uint[] c, out uint[] d) {
        int divisorLength, index;
        int dividendLength = GetUsedLength(a);
        divisorLength = GetUsedLength(b);
        uint[] work;
        ulong estimate, remainderEstimate;
        long difference;
        long borrow;
        int i, j;
        ulong product;
        ulong carry;
        // The running remainder stays below single, so remainder * 2^32 + a[i] fits a ulong.
        // Example: a = {5, 1}, b = {2}: the top step gives digit 0, remainder 1; the next gives
        // (2^32 + 5) / 2 = 2147483650, remainder 1. A zero divisor throws DivideByZeroException.
        if (divisorLength <= 1) {
            uint single = b[0];
            ulong remainder = 0UL;
            c = new uint[dividendLength];
            d = new uint[1];
            for (i = dividendLength - 1; i >= 0; i--) {
                remainder *= 4294967296UL;
                remainder += a[i];
                ulong digit = remainder / single;
                remainder -= digit * single;
                c[i] = (uint)digit;
            }
            d[0] = (uint)remainder;
        } else if (dividendLength >= divisorLength) {
            // Shifting both operands by the divisor's leading zeros sets its top bit, which keeps
            // each digit estimate close to the true digit.
            work = new uint[dividendLength + 1];
            uint[] normalized = new uint[divisorLength];
            int shift = CountLeadingZeros(b[divisorLength - 1]);
            ShiftWordsLeft(a, dividendLength, work, shift);
            ShiftWordsLeft(b, divisorLength, normalized, shift);
            c = new uint[dividendLength - divisorLength + 1];
            for (index = dividendLength - divisorLength; index >= 0; index--) {
                // Estimates the next quotient digit from the window's top two words over the
                // divisor's top word.
                remainderEstimate = 4294967296UL * work[index + divisorLength] + work[index + divisorLength - 1];
                estimate = remainderEstimate / normalized[divisorLength - 1];
                remainderEstimate -= estimate * normalized[divisorLength - 1];
                // Lowers the estimate while it exceeds one word or the divisor's second word shows
                // it too large; the test only applies while the partial remainder fits one word,
                // so the loop stops once it reaches 2^32.
                while (estimate >= 4294967296UL || estimate * normalized[divisorLength - 2] > (remainderEstimate << 32) + work[index + divisorLength - 2]) {
                    estimate--;
                    remainderEstimate += normalized[divisorLength - 1];
                    if (remainderEstimate >= 4294967296UL) {
                        break;
                    }
                }
                // Multiplies and subtracts word by word; difference >> 32 is -1 when the low part
                // went negative, so borrow carries the product's high half plus that one.
                borrow = 0L;
                j = 0;
                for (; j < divisorLength; j++) {
                    product = normalized[j] * estimate;
                    difference = (long)work[j + index] - (long)(uint)product - borrow;
                    work[j + index] = (uint)difference;
                    product >>= 32;
                    difference >>= 32;
                    borrow = (long)product - difference;
                }
                difference = work[index + divisorLength] - borrow;
                work[index + divisorLength] = (uint)difference;
                c[index] = (uint)estimate;
                // A negative top word means the estimate was one too large: the digit is
                // decremented and the divisor added back once across the window.
                if (difference < 0) {
                    c[index]--;
                    carry = 0UL;
                    j = 0;
                    for (; j < divisorLength; j++) {
                        carry = (ulong)normalized[j] + (ulong)work[index + j] + carry;
                        work[index + j] = (uint)carry;
                        carry >>= 32;
                    }
                    carry += work[index + divisorLength];
                    work[index + divisorLength] = (uint)carry;
                }
            }
            // The remainder is what is left in work, shifted right to undo normalization.
            ShiftWordsRight(work, out d, shift);
        } else {
            c = new uint[1];
            d = a;
        }
        // Trimming also copies d when it was a, so callers never alias their input.
        c = TrimToUsed(c);
        d = TrimToUsed(d);
    }
}
/// <summary>
/// Glyph table whose entries come from two parsing callbacks registered with the MessageRouter2
/// base; both constructors pass the same decoded name and register them.
/// </summary>
internal sealed class GlyphRangeTable : MessageRouter2 {
    internal GlyphRangeTable(long a, long b) : base(a, b, StringDecoder2.GetString(1580478530)) {
        this.RegisterHandlers();
    }
    internal GlyphRangeTable(long a) : base(a, StringDecoder2.GetString(1580478530)) {
        this.RegisterHandlers();
    }
    /// <summary>
    /// Returns the base's MessageKind unchanged.
    /// </summary>
    public int GetSize() {
        return MessageKind;
    }
    [System.Runtime.CompilerServices.SpecialName]
    protected override string GetTypeName() {
        return StringDecoder2.GetString(1580478530);
    }
    /// <summary>
    /// Presence checks go to the base's Entries dictionary; index lookup goes through FindEntry,
    /// and the count is the number of distinct keys.
    /// </summary>
    public bool HasGlyph(GlyphInfo a) {
        return Entries.ContainsKey(a);
    }
    public int GetGlyphIndex(GlyphInfo a) {
        return this.FindEntry(a);
    }
    public int GetGlyphCount() {
        return Entries.Keys.Count;
    }
    private void RegisterHandlers() {
        this.SetFirstHandler(new MessageRouter2.FirstCallback(this.ReadFormat0));
        // Segmented layout: a 16-bit segment count, then a start code, end code and start index
        // per segment. Codes start through end map to consecutive indices: start 10, end 12, index
        // 5 gives 10→5, 11→6, 12→7. end + 1u is a uint, so an end of 65535 stops at 65536 rather
        // than wrapping; an end below start adds nothing.
        this.SetSecondHandler(new MessageRouter2.SecondCallback((BigEndianReader reader) => {
            uint code;
            int segment;
            uint start;
            int segmentCount = reader.ReadUInt16();
            for (segment = 0; segment < segmentCount; segment++) {
                start = reader.ReadUInt16();
                uint end = reader.ReadUInt16();
                uint startIndex = reader.ReadUInt16();
                for (code = start; code < end + 1u; code++) {
                    this.AddEntry(new SymbolKey(code), (int)(startIndex + code - start));
                }
            }
        }));
    }
    /// <summary>
    /// Flat layout: a 16-bit count followed by that many 16-bit codes, each mapped to its position,
    /// so the first code gets index 0.
    /// </summary>
    private void ReadFormat0(BigEndianReader a) {
        int count = a.ReadUInt16();
        for (int i = 0; i < count; i++) {
            ushort code = a.ReadUInt16();
            this.AddEntry(new SymbolKey(code), i);
        }
    }
}
/// <summary>
/// Keeps ShortListRecord2 items in a list created empty with the object; the two constructor values
/// go to BinaryRecordBase.
/// </summary>
internal sealed class ItemList12 : BinaryRecordBase {
    private System.Collections.Generic.List<ShortListRecord2> items = new System.Collections.Generic.List<ShortListRecord2>();
    internal ItemList12(long a, long b) : base(a, b) {
    }
    public int GetItemCount() {
        return items.Count;
    }
    /// <summary>
    /// Reads the list directly, so an index outside 0 to count − 1 throws
    /// ArgumentOutOfRangeException.
    /// </summary>
    public ShortListRecord2 this[int index] {
        get {
            return items[index];
        }
    }
    /// <summary>
    /// Returns a new array on each call, so resizing or reassigning it leaves the list untouched.
    /// </summary>
    public ShortListRecord2[] CopyItems() {
        return items.ToArray();
    }
}
