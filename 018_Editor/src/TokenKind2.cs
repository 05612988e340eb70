/*
 * Models a token kind as a one-byte code with a fixed set of named instances, equal when their
 * codes match and ordered by SortOrder(). AllKinds exposes the codes as a sequence: each foreach
 * gets a fresh TokenKindEnumerator. That enumerator walks an int index upward from -1, skips 5 and
 * 8, and builds every TokenKind2 from the index on demand instead of reading the static fields.
 */
using System;
using System.Collections.Generic;

internal partial struct TokenKind2 : IEquatable<TokenKind2>, IComparable<TokenKind2>
{
    /// <summary>
    /// The only state; equality and hashing look at nothing else, so two instances from different
    /// fields with the same byte are the same kind.
    /// </summary>
    private readonly byte value;

    private TokenKind2(byte value)
    {
        this.value = value;
    }

    internal static readonly TokenKind2 Code0 = new TokenKind2(0);

    internal static readonly TokenKind2 Code1 = new TokenKind2(1);

    internal static readonly TokenKind2 Code2 = new TokenKind2(2);

    internal static readonly TokenKind2 Code3 = new TokenKind2(3);

    internal static readonly TokenKind2 Code4 = new TokenKind2(4);

    /// <summary>
    /// Code4Alias holds the same byte as Code4, so the two compare equal, share a hash code and
    /// show up together as a single 4 in AllKinds.
    /// </summary>
    internal static readonly TokenKind2 Code4Alias = new TokenKind2(4);

    internal static readonly TokenKind2 Code6 = new TokenKind2(6);

    internal static readonly TokenKind2 Code7 = new TokenKind2(7);

    /// <summary>
    /// Code7Alias likewise equals Code7; with these two aliases no field holds 5 or 8, matching the
    /// codes the enumerator skips.
    /// </summary>
    internal static readonly TokenKind2 Code7Alias = new TokenKind2(7);

    internal static readonly TokenKind2 Code9 = new TokenKind2(9);

    internal static readonly TokenKind2 Code10 = new TokenKind2(10);

    internal static readonly TokenKind2 Code11 = new TokenKind2(11);

    internal static readonly TokenKind2 Code12 = new TokenKind2(12);

    internal static readonly TokenKind2 Code13 = new TokenKind2(13);

    internal static readonly TokenKind2 Code14 = new TokenKind2(14);

    internal static readonly TokenKind2 Code15 = new TokenKind2(15);

    internal static readonly TokenKind2 Code16 = new TokenKind2(16);

    internal static readonly TokenKind2 Code17 = new TokenKind2(17);

    internal static readonly TokenKind2 Code18 = new TokenKind2(18);

    internal static readonly TokenKind2 Code19 = new TokenKind2(19);

    internal static readonly TokenKind2 Code20 = new TokenKind2(20);

    internal static readonly TokenKind2 Code21 = new TokenKind2(21);

    internal static readonly TokenKind2 Code22 = new TokenKind2(22);

    internal static readonly TokenKind2 Code23 = new TokenKind2(23);

    internal static readonly TokenKind2 Code24 = new TokenKind2(24);

    internal static readonly TokenKind2 Code25 = new TokenKind2(25);

    internal static readonly TokenKind2 Code26 = new TokenKind2(26);

    internal static readonly TokenKind2 Code27 = new TokenKind2(27);

    internal static readonly TokenKind2 Code28 = new TokenKind2(28);

    internal static readonly TokenKind2 Code29 = new TokenKind2(29);

    internal static readonly TokenKind2 Code30 = new TokenKind2(30);

    internal static readonly TokenKind2 Code31 = new TokenKind2(31);

    internal static readonly TokenKind2 Code32 = new TokenKind2(32);

    internal static readonly TokenKind2 Code33 = new TokenKind2(33);

    internal static readonly TokenKind2 Code34 = new TokenKind2(34);

    internal static readonly TokenKind2 Code35 = new TokenKind2(35);

    internal static readonly TokenKind2 Code36 = new TokenKind2(36);

    internal static readonly TokenKind2 Code37 = new TokenKind2(37);

    internal static readonly TokenKind2 Code38 = new TokenKind2(38);

    internal static readonly TokenKind2 Code39 = new TokenKind2(39);

    internal static readonly TokenKind2 Code40 = new TokenKind2(40);

    internal static readonly TokenKind2 Code41 = new TokenKind2(41);

    internal static readonly TokenKind2 Code42 = new TokenKind2(42);

    internal static readonly TokenKind2 Code43 = new TokenKind2(43);

    internal static readonly TokenKind2 Code44 = new TokenKind2(44);

    internal static readonly TokenKind2 Code45 = new TokenKind2(45);

    internal static readonly TokenKind2 Code46 = new TokenKind2(46);

    internal static readonly TokenKind2 Code47 = new TokenKind2(47);

    internal static readonly TokenKind2 Code48 = new TokenKind2(48);

    internal static readonly TokenKind2 Code49 = new TokenKind2(49);

    internal static readonly TokenKind2 Code50 = new TokenKind2(50);

    internal static readonly TokenKind2 Code51 = new TokenKind2(51);

    internal static readonly TokenKind2 Code52 = new TokenKind2(52);

    internal static readonly TokenKind2 Code53 = new TokenKind2(53);

    internal static readonly TokenKind2 Code54 = new TokenKind2(54);

    internal static readonly TokenKind2 Code55 = new TokenKind2(55);

    internal static readonly TokenKind2 Code56 = new TokenKind2(56);

    internal static readonly TokenKind2 Code57 = new TokenKind2(57);

    internal static readonly TokenKind2 Code58 = new TokenKind2(58);

    internal static readonly TokenKind2 Code59 = new TokenKind2(59);

    internal static readonly TokenKind2 Code60 = new TokenKind2(60);

    internal static readonly TokenKind2 Code61 = new TokenKind2(61);

    internal static readonly TokenKind2 Code62 = new TokenKind2(62);

    internal static readonly TokenKind2 Code63 = new TokenKind2(63);

    internal static readonly TokenKind2 Code64 = new TokenKind2(64);

    internal static readonly TokenKind2 Code65 = new TokenKind2(65);

    internal static readonly TokenKind2 Code66 = new TokenKind2(66);

    internal static readonly TokenKind2 Code67 = new TokenKind2(67);

    internal static readonly TokenKind2 Code68 = new TokenKind2(68);

    internal static readonly TokenKind2 Code69 = new TokenKind2(69);

    internal static readonly TokenKind2 Code70 = new TokenKind2(70);

    internal static readonly TokenKind2 Code71 = new TokenKind2(71);

    internal static readonly TokenKind2 Code72 = new TokenKind2(72);

    internal static readonly TokenKind2 Code73 = new TokenKind2(73);

    internal static readonly TokenKind2 Code74 = new TokenKind2(74);

    internal static readonly TokenKind2 Code75 = new TokenKind2(75);

    internal static readonly TokenKind2 Code76 = new TokenKind2(76);

    internal static readonly TokenKind2 Code77 = new TokenKind2(77);

    internal static readonly TokenKind2 Code78 = new TokenKind2(78);

    internal static readonly TokenKind2 Code79 = new TokenKind2(79);

    internal static readonly TokenKind2 Code80 = new TokenKind2(80);

    internal static readonly TokenKind2 Code81 = new TokenKind2(81);

    internal static readonly TokenKind2 Code82 = new TokenKind2(82);

    internal static readonly TokenKind2 Code83 = new TokenKind2(83);

    internal static readonly TokenKind2 Code85 = new TokenKind2(85);

    internal static readonly TokenKind2 Code86 = new TokenKind2(86);

    internal static readonly TokenKind2 Code87 = new TokenKind2(87);

    internal static readonly TokenKind2 Code88 = new TokenKind2(88);

    internal static readonly TokenKind2 Code89 = new TokenKind2(89);

    internal static readonly TokenKind2 Code90 = new TokenKind2(90);

    internal static readonly TokenKind2 Code91 = new TokenKind2(91);

    internal static readonly TokenKind2 Code92 = new TokenKind2(92);

    /// <summary>
    /// Code84 is declared after Code92, but only its byte places it: AllKinds yields it between
    /// Code83 and Code85.
    /// </summary>
    internal static readonly TokenKind2 Code84 = new TokenKind2(84);

    /// <summary>
    /// One shared list with no state of its own; because each GetEnumerator call builds a new
    /// enumerator, repeated or nested loops over it do not interfere.
    /// </summary>
    public static readonly TokenKindList AllKinds = new TokenKindList();

    public bool Equals(TokenKind2 other)
    {
        return this.value == other.value;
    }

    public override bool Equals(object obj)
    {
        // Guard.IsNull filters null; a boxed value of any other type then fails the is-test and is
        // unequal.
        if (Guard.IsNull(obj))
        {
            return false;
        }
        else
        {
            return obj is TokenKind2 && this.Equals((TokenKind2)obj);
        }
    }

    public override int GetHashCode()
    {
        // Hashing the byte keeps Code4 with Code4Alias, and Code7 with Code7Alias, in the same
        // hash bucket, as equality requires.
        return this.value.GetHashCode();
    }

    public static bool operator ==(TokenKind2 left, TokenKind2 right)
    {
        return left.Equals(right);
    }

    public static bool operator !=(TokenKind2 left, TokenKind2 right)
    {
        return !left.Equals(right);
    }

    public int CompareTo(TokenKind2 other)
    {
        // Ordering uses SortOrder() on both sides rather than the stored byte, so a sorted list
        // can differ from the byte order that AllKinds produces.
        return this.SortOrder().CompareTo(other.SortOrder());
    }

    public sealed class TokenKindList : IEnumerable<TokenKind2>, System.Collections.IEnumerable
    {
        public TokenKindList()
        {
        }

        public IEnumerator<TokenKind2> GetEnumerator()
        {
            // A new enumerator starts at index -1, so every enumeration begins before code 0
            // regardless of earlier loops.
            return new TokenKindEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }
    }

    private sealed class TokenKindEnumerator : IEnumerator<TokenKind2>, System.Collections.IEnumerator, IDisposable
    {
        /// <summary>
        /// -1 marks the position before the first element; during a pass it holds the current code,
        /// from 0 up to 92.
        /// </summary>
        private int index = -1;

        public TokenKindEnumerator()
        {
        }

        /// <summary>
        /// Nothing to release: the enumerator owns only its int index.
        /// </summary>
        public void Dispose()
        {
        }

        public void Reset()
        {
            // Returns to the same starting state as a newly built enumerator.
            this.index = -1;
        }

        public TokenKind2 Current
        {
            get
            {
                // A new value is built from the index on every read, so it equals whichever field
                // has that code; during a pass the index is 0 to 92, within byte range.
                return new TokenKind2((byte)this.index);
            }
        }

        object System.Collections.IEnumerator.Current
        {
            get
            {
                return this.Current;
            }
        }

        public bool MoveNext()
        {
            // 92 is the last index handed out, so one full pass yields 91 values, 0 through 92 with
            // 5 and 8 skipped, in ascending order.
            if (this.index == 92)
            {
                // Resetting to -1 here means a MoveNext after the pass ended starts a new pass at
                // 0 rather than staying finished.
                this.index = -1;
                return false;
            }
            else
            {
                // The do-while advances at least once and repeats past the skipped codes: from 4
                // it steps to 5, loops again and stops at 6; from 7 it passes 8 and stops at 9.
                do
                {
                    this.index++;
                }
                while (this.index == 5 || this.index == 8);
                // Every index reached here, 0 up to 92, is a valid element.
                return true;
            }
        }
    }
}
