/*
 * Describes a layout rule built from a name, a label table, a pair of dimensions, a set of
 * code-point ranges, a stretch and a font style. Equality with another ILayoutRule is by
 * reference. CodePointSet compares its ranges pairwise in stored order. CodePoint is a start/end
 * range ordered by start. LabelTable keeps a list of names and a list of entries. Dimensions2 is a
 * pair of shorts capped at 1000, with Small, Large and Unset presets.
 */
using System;
using System.Collections.Generic;

internal sealed partial class LayoutSpec : RuleDefinitionBase, IRuleValue, ILayoutRule, IComponent, IKeywordValue, IEquatable<ILayoutRule> {
    private string name;

    private readonly LayoutSpec.LabelTable labels = new LayoutSpec.LabelTable();

    private LayoutSpec.Dimensions2 dimensions;

    private LayoutSpec.CodePointSet codePoints;

    private FontStretch stretch;

    private FontStyleKind fontStyle;

    public LayoutSpec() {
    }

    public bool Equals(ILayoutRule other) {
        // Reference comparison: two separately built specs with identical content compare unequal.
        return (object)this == (object)other;
    }

    internal sealed partial class CodePointSet : ValueCollection<LayoutSpec.CodePointSet.CodePoint>, IEquatable<LayoutSpec.CodePointSet>, IStyleComponent {
        /// <summary>
        /// Passes the Empty code point, whose start and end are both 0, to the collection base.
        /// </summary>
        internal CodePointSet() : base(LayoutSpec.CodePointSet.CodePoint.Empty) {
        }

        internal CodePointSet(int start, int end) : base(LayoutSpec.CodePointSet.CodePoint.FromRange(start, end)) {
        }

        /// <summary>
        /// Order-sensitive: after the count check, elements are matched by index, so the same
        /// ranges stored in a different order compare unequal.
        /// </summary>
        public bool Equals(LayoutSpec.CodePointSet other) {
            if ((object)this == (object)other) {
                return true;
            }

            if (other == null) {
                return false;
            }

            if (Count != other.Count) {
                return false;
            }

            for (int index = 0; index < Count; index++) {
                LayoutSpec.CodePointSet.CodePoint left = this[index];
                LayoutSpec.CodePointSet.CodePoint right = other[index];
                if (!left.Equals(right)) {
                    return false;
                }
            }

            return true;
        }

        internal partial struct CodePoint : IEquatable<LayoutSpec.CodePointSet.CodePoint>, IComparable<LayoutSpec.CodePointSet.CodePoint>, IStyleComponent {
            private readonly int start;

            private readonly int end;

            private CodePoint(int start, int end) {
                this.start = start;
                this.end = end;
            }

            /// <summary>
            /// 1114111 is 0x10FFFF, the highest Unicode code point.
            /// </summary>
            public static int MaxValue = 1114111;

            public static readonly LayoutSpec.CodePointSet.CodePoint Empty = default(LayoutSpec.CodePointSet.CodePoint);

            public bool Equals(LayoutSpec.CodePointSet.CodePoint other) {
                return GetStart() == other.GetStart() && GetEnd() == other.GetEnd();
            }

            public int CompareTo(LayoutSpec.CodePointSet.CodePoint other) {
                // Orders by start only. Two ranges sharing a start compare as 0 even when their
                // ends differ, though Equals treats them as unequal. Example: starts 65 and 97
                // give -32. While both starts lie within 0 to MaxValue, the subtraction cannot
                // overflow.
                return GetStart() - other.GetStart();
            }

            public override string ToString() {
                // Both forms begin with the same looked-up prefix and format each number with the
                // same format string; a range adds a looked-up separator and the end after the
                // start.
                if (IsSingle()) {
                    return StringTable.Lookup(2080164914) + GetStart().ToString(StringTable.Lookup(2080164923));
                }

                return StringTable.Lookup(2080164914) + GetStart().ToString(StringTable.Lookup(2080164923)) + StringTable.Lookup(2080164931) + GetEnd().ToString(StringTable.Lookup(2080164923));
            }
        }
    }

    internal sealed class LabelTable {
        private readonly List<string> names;

        private readonly List<LayoutSpec.LabelTable.LabelEntry> entries;

        internal LabelTable() {
            names = new List<string>();
            entries = new List<LayoutSpec.LabelTable.LabelEntry>();
        }

        internal sealed class LabelEntry {
            private ConfigRegistry config;

            private string name;

            private string format;

            private ArchiveBase archive;

            /// <summary>
            /// Needs a non-blank name or an archive; a blank name with a null archive throws. An
            /// archive that is already disposed throws even when a name is present. The name is
            /// stored after QuoteKind.Normalize, while config and format are kept exactly as
            /// passed.
            /// </summary>
            public LabelEntry(string name, ArchiveBase archive, ConfigRegistry config, string format) {
                if (string.IsNullOrWhiteSpace(name) && archive == null) {
                    throw new ArgumentException(StringTable.Lookup(2080164700), StringTable.Lookup(2080164766));
                }

                if (archive != null && archive.IsDisposed()) {
                    throw new ArgumentException(StringTable.Lookup(2080164773), StringTable.Lookup(2080164840));
                }

                this.name = QuoteKind.Normalize(name);
                this.archive = archive;
                this.config = config;
                this.format = format;
            }
        }
    }

    internal partial struct Dimensions2 : IEquatable<LayoutSpec.Dimensions2>, IStyleComponent {
        private readonly short first;

        private readonly short second;

        /// <summary>
        /// Each value is capped at 1000, so 1001 throws; no lower bound is enforced, which lets
        /// Unset hold -1.
        /// </summary>
        private Dimensions2(short first, short second) {
            if (first > 1000) {
                throw new ArgumentOutOfRangeException(StringTable.Lookup(2080164159), first, StringTable.Lookup(2080164170));
            }

            if (second > 1000) {
                throw new ArgumentOutOfRangeException(StringTable.Lookup(2080164212), second, StringTable.Lookup(2080164227));
            }

            this.first = first;
            this.second = second;
        }

        public static readonly LayoutSpec.Dimensions2 Small = new LayoutSpec.Dimensions2(400, 400);

        public static readonly LayoutSpec.Dimensions2 Large = new LayoutSpec.Dimensions2(700, 700);

        public static readonly LayoutSpec.Dimensions2 Unset = new LayoutSpec.Dimensions2(-1, -1);

        /// <summary>
        /// Two unset pairs are always equal, and an unset pair never equals a set one; otherwise
        /// both components must match.
        /// </summary>
        public bool Equals(LayoutSpec.Dimensions2 other) {
            if (this.IsUnset() && other.IsUnset()) {
                return true;
            }

            if (this.IsUnset() && !other.IsUnset() || !this.IsUnset() && other.IsUnset()) {
                return false;
            }

            return GetFirst() == other.GetFirst() && GetSecond() == other.GetSecond();
        }

        public override bool Equals(object obj) {
            if (Guard.IsNull(obj)) {
                return false;
            }

            return obj is LayoutSpec.Dimensions2 && Equals((LayoutSpec.Dimensions2)obj);
        }

        public override int GetHashCode() {
            // Packs first above bit 12 and ORs in second: (400,400) gives 400<<12 = 1638400 | 400
            // = 1638800, and (700,700) gives 2867200 | 700 = 2867900.
            return first << 12 | second;
        }
    }

    /// <summary>
    /// Delegate that takes a name and a sequence of archives and returns one archive.
    /// </summary>
    internal delegate ArchiveBase LabelFactory(string name, IEnumerable<ArchiveBase> archives);
}
