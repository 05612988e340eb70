/*
 * Turns the text of a spreadsheet string condition into a matcher object and then tests cell
 * values against it. CriteriaString keeps the operator token and the raw key, and hands the key to
 * ParseCriteria. For equal or not-equal with a wildcard flag, ParseCriteria calls
 * BuildStringMatcher, which rewrites '*', '?' and '~' escapes and picks a plain, wildcard,
 * contains, starts-with, ends-with, length or always-true matcher. When GlobalizationSettings are
 * supplied, the plain and substring matchers compare through its collation rules. Equal and
 * not-equal criteria call the matcher's Match, and every other operator uses the sign of the
 * matcher's Compare.
 */
using System;
using System.Linq;
using System.Text;
using System.Globalization;

namespace Aspose.Cells.FormulaModel
{
    /// <summary>
    /// String criterion: the operator comes from the token, and the string test itself is delegated
    /// to one matcher. The matcher is built once in the constructor and is never replaced.
    /// </summary>
    internal class CriteriaString : Criteria
    {
        /// <summary>
        /// Raw key text as given to the constructor. After parsing, the matcher's Key may differ
        /// from it (upper-cased, escapes removed, stars collapsed), so this field is what KeyValue,
        /// Key and ToString's "Original" part report.
        /// </summary>
        protected readonly string _key = null;

        /// <summary>
        /// Bit OR'd into the base options whenever a GlobalizationSettings is given, and read back
        /// by CollationCompare.
        /// </summary>
        private const int OPTION_COLLATION = 8;

        /// <summary>
        /// Matcher built by ParseCriteria, or passed in by a subclass. A derived instance holds the
        /// same object, so any lazily cached collation key inside it is shared.
        /// </summary>
        protected readonly IStringMatcherCriteria _matcher = null;

        /// <summary>
        /// Values for the flag argument, used by BuildStringMatcher. 1 keeps a tilde pair as two
        /// tildes, 2 drops a lone tilde, and 3 keeps a lone tilde as literal text. ParseCriteria
        /// masks the flag with 3, so 1, 2 and 3 all lead into BuildStringMatcher, while 0 never
        /// does.
        /// </summary>
        public const int REGEX_NONE = 0;
        public const int REGEX_TILDE_DOUBLEASDOUBLE = 1;
        public const int REGEX_TILDE_SINGLEASNONE = 2;
        public const int REGEX_TILDE_SINGLEASTEXT = 3;

        /// <summary>
        /// Public path from a plain string. Having globalization turns on the collation option bit
        /// and makes ParseCriteria pick collation-aware matchers.
        /// </summary>
        internal CriteriaString(byte oprToken, string key, int flag, GlobalizationSettings globalization)
            : base(oprToken, (globalization != null ? OPTION_COLLATION : 0))
        {
            _key = key;
            _matcher = ParseCriteria(oprToken, key, flag, globalization);
        }

        /// <summary>
        /// Same as the string constructor, but the node itself goes to ParseCriteria, so a
        /// collation matcher can keep using that node instead of a new one.
        /// </summary>
        internal CriteriaString(byte oprToken, FormulaCalcNodeString key, int flag, GlobalizationSettings globalization)
            : base(oprToken, (globalization != null ? OPTION_COLLATION : 0))
        {
            _key = key.StringValue;
            _matcher = ParseCriteria(oprToken, key, flag, globalization);
        }

        /// <summary>
        /// For subclasses that add their own option bits; the collation bit is OR'd on top of them.
        /// </summary>
        protected CriteriaString(
            byte oprToken, string key, int flag, GlobalizationSettings globalization, int options)
            : base(oprToken, (globalization != null ? (options | OPTION_COLLATION) : options))
        {
            _key = key;
            _matcher = ParseCriteria(oprToken, key, flag, globalization);
        }

        protected CriteriaString(
            byte oprToken, FormulaCalcNodeString key, int flag, GlobalizationSettings globalization, int options)
            : base(oprToken, (globalization != null ? (options | OPTION_COLLATION) : options))
        {
            _key = key.StringValue;
            _matcher = ParseCriteria(oprToken, key, flag, globalization);
        }

        /// <summary>
        /// Uses a ready-made matcher and skips ParseCriteria. The options are 0, so
        /// CollationCompare reports false even when the matcher given here compares by collation.
        /// </summary>
        protected CriteriaString(byte oprToken, string key, IStringMatcherCriteria matcher)
            : base(oprToken, 0)
        {
            _key = key;
            _matcher = matcher;
        }

        /// <summary>
        /// Copy path used by DeriveInstance. The key and the matcher reference are shared with the
        /// source, not rebuilt.
        /// </summary>
        protected CriteriaString(byte oprToken, CriteriaString source)
            : base(oprToken, source)
        {
            _key = source._key;
            _matcher = source._matcher;
        }

        /// <summary>
        /// Gives the same string test under a different operator, e.g. turning an equal criterion
        /// into a not-equal one, without parsing the key again.
        /// </summary>
        internal override Criteria DeriveInstance(byte oprToken)
        {
            return new CriteriaString(oprToken, this);
        }

        public string KeyValue
        {
            get { return _key; }
        }

        internal IStringMatcherCriteria Matcher
        {
            get { return _matcher; }
        }

        /// <summary>
        /// True only when the collation bit was set in the options by a constructor given a
        /// GlobalizationSettings.
        /// </summary>
        internal bool CollationCompare
        {
            get { return (this._optValue & OPTION_COLLATION) != 0; }
        }

        public override FormulaNodeType KeyType
        {
            get { return FormulaNodeType.String; }
        }

        /// <summary>
        /// Builds a fresh node from the raw key on each call, so a collation key computed on one
        /// returned node isn't kept for the next.
        /// </summary>
        public override IFormulaCalcNode Key
        {
            get { return new FormulaCalcNodeString(_key); }
        }

        /// <summary>
        /// True for a not-equal criterion whose matcher is a regex kind with Key "*". The
        /// always-true matcher made for a lone "*" pattern reports exactly that, so "&lt;&gt;*"
        /// rejects every string.
        /// </summary>
        public override bool DenyAllString
        {
            get
            {
                return (IsNE && _matcher.IsRegex && "*".Equals(_matcher.Key));
            }
        }

        /// <summary>
        /// The equal counterpart of DenyAllString: an "=*" pattern accepts every string value.
        /// </summary>
        public override bool MatchAllString
        {
            get
            {
                return (IsEQ && _matcher.IsRegex && "*".Equals(_matcher.Key));
            }
        }

        /// <summary>
        /// When the matcher is not a regex kind, an equal criterion accepts exactly one key,
        /// returned as a one-element array. Otherwise null means the set of matches can't be
        /// listed.
        /// </summary>
        public override string[] FiniteMatchedString
        {
            get
            {
                return IsEQ && !_matcher.IsRegex ? new string[] { _matcher.Key } : null;
            }
        }

        /// <summary>
        /// Mirrors FiniteMatchedString for not-equal: a single key that is excluded, or null.
        /// </summary>
        public override string[] FiniteDeniedString
        {
            get
            {
                return IsNE && !_matcher.IsRegex ? new string[] { _matcher.Key } : null;
            }
        }

        /// <summary>
        /// Non-string cells never satisfy a string test, so only a not-equal criterion accepts
        /// them. For example, "&lt;&gt;abc" matches a numeric cell, while "=abc" and "&gt;abc"
        /// don't.
        /// </summary>
        public override bool Match(Aspose.Cells.CellsSs.RawCellValueType plainType, object plainValue)
        {
            if (plainType == Aspose.Cells.CellsSs.RawCellValueType.String)
            {
                // The cast relies on the caller pairing a String type with a string value.
                return Match((string)plainValue);
            }
            return (IsNE);
        }

        /// <summary>
        /// Same rule as the raw-value overload, applied to calculation nodes: a non-string node
        /// matches only under not-equal.
        /// </summary>
        public override bool Match(IFormulaCalcNode simpleValue)
        {
            if (simpleValue.IsStringNode)
            {
                return MatchValue(simpleValue);
            }
            return (IsNE);
        }

        /// <summary>
        /// Callers must pass a string node, because each branch casts without checking.
        /// </summary>
        public override bool MatchValue(IFormulaCalcNode sameTypeValue)
        {
            if (IsEQ)
                return _matcher.Match((FormulaCalcNodeString)sameTypeValue);
            if (IsNE)
                return !_matcher.Match((FormulaCalcNodeString)sameTypeValue);
            // The matcher's Compare puts the key first, so negating it gives the value's order
            // against the key before Check applies the operator. For example, for ">b" against
            // "c", a collation Compare("b","c") below zero becomes a positive number.
            return Check(-_matcher.Compare(((FormulaCalcNodeString)sameTypeValue)));
        }

        /// <summary>
        /// String form of MatchValue with the same three branches, used by the raw-cell overload.
        /// </summary>
        public bool Match(string sv)
        {
            if (IsEQ)
                return _matcher.Match(sv);
            if (IsNE)
                return !_matcher.Match(sv);
            return Check(-_matcher.Compare(sv));
        }

        /// <summary>
        /// Same negation as MatchValue, so the result is the value's order relative to the key.
        /// </summary>
        public override int CompareByValue(IFormulaCalcNode sameTypeValue)
        {
            return -_matcher.Compare((FormulaCalcNodeString)sameTypeValue);
        }

        /// <summary>
        /// Orders two values directly through the node's CompareTo, without the key, matcher or
        /// collation settings.
        /// </summary>
        public override int CompareValues(IFormulaCalcNode sameTypeValue1, IFormulaCalcNode sameTypeValue2)
        {
            return sameTypeValue1.CompareTo(sameTypeValue2);
        }

        /// <summary>
        /// Chooses the matcher for a raw key. Wildcard parsing happens only for equal or not-equal
        /// with a nonzero masked flag; other operators compare against the key literally.
        /// </summary>
        private static IStringMatcherCriteria ParseCriteria(
            byte oprToken,
            string key,
            int flag,
            GlobalizationSettings globalization)
        {
            // An empty key matches through the shared empty-value node, and never reaches
            // BuildStringMatcher.
            if (key.Length < 1)
            {
                return globalization == null
                    ? (IStringMatcherCriteria)
                        new StringMatcherCriteriaSimple(FormulaCalcNodeString.VALUENODE_EMPTY)
                    : new StringMatcherCriteriaCollation(FormulaCalcNodeString.VALUENODE_EMPTY, globalization);
            }

            // The mask is 2|3, which is 3, so flag values 1, 2 and 3 all pass this test.
            if ((flag & (CriteriaString.REGEX_TILDE_SINGLEASNONE | CriteriaString.REGEX_TILDE_SINGLEASTEXT)) != 0)
            {
                if (oprToken == FormulaToken.EQ || oprToken == FormulaToken.NE)
                {
                    // Wildcard parsing always asks for a case-insensitive match, so
                    // BuildStringMatcher upper-cases the characters it rewrites.
                    return BuildStringMatcher(key, false, (flag & (CriteriaString.REGEX_TILDE_SINGLEASNONE | CriteriaString.REGEX_TILDE_SINGLEASTEXT)), globalization);
                }
            }

            // The default is an exact match on the key, collation-aware when globalization is set.
            return globalization == null
                ? (IStringMatcherCriteria)new StringMatcherCriteriaSimple(key)
                : new StringMatcherCriteriaCollation(key, globalization);
        }

        /// <summary>
        /// Node overload of ParseCriteria with the same decisions. It passes the node itself to the
        /// plain and collation matchers, and only the wildcard path works on its StringValue.
        /// </summary>
        private static IStringMatcherCriteria ParseCriteria(
            byte oprToken,
            FormulaCalcNodeString right,
            int flag,
            GlobalizationSettings globalization)
        {
            if (right.IsEmpty)
            {
                return globalization == null
                    ? (IStringMatcherCriteria)
                        new StringMatcherCriteriaSimple(FormulaCalcNodeString.VALUENODE_EMPTY)
                    : new StringMatcherCriteriaCollation(FormulaCalcNodeString.VALUENODE_EMPTY, globalization);
            }

            if ((flag & (CriteriaString.REGEX_TILDE_SINGLEASNONE | CriteriaString.REGEX_TILDE_SINGLEASTEXT)) != 0)
            {
                if (oprToken == FormulaToken.EQ || oprToken == FormulaToken.NE)
                {
                    return BuildStringMatcher(right.StringValue, false, (flag & (CriteriaString.REGEX_TILDE_SINGLEASNONE | CriteriaString.REGEX_TILDE_SINGLEASTEXT)), globalization);
                }
            }

            return globalization == null
                ? (IStringMatcherCriteria)new StringMatcherCriteriaSimple(right)
                : new StringMatcherCriteriaCollation(right, globalization);
        }

        /// <summary>
        /// Plain-equality factory used by every BuildStringMatcher path that ends with no wildcard
        /// left, so such results still honour globalization.
        /// </summary>
        private static IStringMatcherCriteria CreateSimpleStringMatcher(string key, bool caseSensitive, GlobalizationSettings globalization)
        {
            return globalization == null
                ? (IStringMatcherCriteria)new StringMatcherCriteriaSimple(key, caseSensitive)
                : new StringMatcherCriteriaCollation(key, caseSensitive, globalization);
        }

        /// <summary>
        /// Rewrites a pattern into the cheapest matcher that fits. Keys with '~' go through an
        /// escape scan, split on whether '*' or '?' also occur. Keys without '~' only collapse runs
        /// of '*' and are then sorted into always-true, contains, ends-with, starts-with or general
        /// wildcard. Rewritten text is upper-cased when caseSensitive is false, but paths that
        /// return the key unchanged keep its original case.
        /// </summary>
        internal static IStringMatcherCriteria BuildStringMatcher(
            string key, bool caseSensitive, int regexFlag, GlobalizationSettings globalization)
        {
            int pos = key.IndexOf('~');
            if (pos > -1)
            {
                // A tilde with no wildcard characters: the result is always a plain matcher, and
                // only the escapes need resolving.
                if (key.IndexOf('*') < 0 && key.IndexOf('?') < 0)
                {
                    // Flag 1 keeps the text exactly, tildes included, so "a~~b" stays "a~~b".
                    if (regexFlag == REGEX_TILDE_DOUBLEASDOUBLE)
                    {
                        return CreateSimpleStringMatcher(key, caseSensitive, globalization);
                    }

                    // pos is now one past the first tilde, so equal to the length means that tilde
                    // is the final and only one. For example, "abc~" gives "abc" under flag 2 and
                    // "abc~" under flag 3.
                    if (++pos == key.Length)
                    {
                        return regexFlag == REGEX_TILDE_SINGLEASNONE
                            ? CreateSimpleStringMatcher(key.Substring(0, key.Length - 1), caseSensitive, globalization)
                            : CreateSimpleStringMatcher(key, caseSensitive, globalization);
                    }

                    // Scans from just after the first tilde and copies into buffer only once a
                    // character has to change. bufIdx below 1 means nothing has been copied yet.
                    char[] chars = (caseSensitive ? key : key.ToUpper()).ToCharArray();
                    char[] buffer = null;
                    int bufIdx = 0;
                    // True while a tilde is waiting to be paired with the next character; the
                    // first tilde is already pending when the loop starts.
                    bool single = true;

                    for (; pos < chars.Length; pos++)
                    {
                        if (chars[pos] == '~')
                        {
                            // A tilde pair "~~" collapses to one tilde.
                            if (single)
                            {
                                if (bufIdx < 1)
                                {
                                    // The first rewrite always removes a character (the second
                                    // tilde of a pair, or a dropped lone tilde), so length minus
                                    // one is enough. The prefix copied keeps the first tilde of
                                    // the pair.
                                    buffer = new char[chars.Length - 1];
                                    bufIdx = pos;
                                    Array.Copy(chars, 0, buffer, 0, bufIdx);
                                }
                                else
                                {
                                    buffer[bufIdx++] = '~';
                                }
                                single = false;
                            }
                            else
                            {
                                // Unpaired tilde: it is held as pending and not written yet.
                                single = true;
                            }
                        }
                        else if (single)
                        {
                            // Flag 2 drops a lone tilde and keeps the character after it. For
                            // example, "a~~b~c" ends as "A~BC".
                            if (regexFlag == REGEX_TILDE_SINGLEASNONE)
                            {
                                if (bufIdx < 1)
                                {
                                    buffer = new char[chars.Length - 1];
                                    // pos-1 stops the prefix copy before the tilde being dropped.
                                    bufIdx = pos - 1;
                                    Array.Copy(chars, 0, buffer, 0, bufIdx);
                                }

                                buffer[bufIdx++] = chars[pos];
                            }
                            else if (bufIdx > 0)
                            {
                                // Flag 3 keeps the lone tilde. It is written out only when a
                                // buffer already exists, because otherwise the key is still
                                // unchanged at this point. For example, "a~~b~c" ends as "A~B~C".
                                buffer[bufIdx++] = '~';
                                buffer[bufIdx++] = chars[pos];
                            }
                            single = false;
                        }
                        else if (bufIdx > 0)
                        {
                            // Ordinary characters are copied only after rewriting has begun.
                            buffer[bufIdx++] = chars[pos];
                        }
                    }
                    // The key ended with a lone tilde.
                    if (single)
                    {
                        if (regexFlag == REGEX_TILDE_SINGLEASNONE)
                        {
                            // With no earlier rewrite, the original key minus its final tilde is
                            // used, so its case is kept.
                            return bufIdx < 1
                                ? CreateSimpleStringMatcher(key.Substring(0, key.Length - 1), caseSensitive, globalization)
                                : CreateSimpleStringMatcher(new string(buffer, 0, bufIdx), caseSensitive, globalization);
                        }

                        if (bufIdx < 1)
                        {
                            return CreateSimpleStringMatcher(key, caseSensitive, globalization);
                        }
                        // Flag 3 keeps the trailing lone tilde as text.
                        buffer[bufIdx++] = '~';
                        return CreateSimpleStringMatcher(new string(buffer, 0, bufIdx), caseSensitive, globalization);
                    }

                    // No pending tilde: the rewritten text if anything changed, else the untouched
                    // key.
                    return bufIdx > 0
                        ? CreateSimpleStringMatcher(new string(buffer, 0, bufIdx), caseSensitive, globalization)
                        : CreateSimpleStringMatcher(key, caseSensitive, globalization);
                }
                else
                {
                    // Mixed case: '~' plus '*' or '?'. A single pass collapses runs of unescaped
                    // '*', applies the tilde flag, and records in hasFlag whether any unescaped
                    // wildcard remains and in hasPairedFlag whether any "~x" escape remains. These
                    // two values decide the matcher returned afterwards.
                    char[] chars = (caseSensitive ? key : key.ToUpper()).ToCharArray();
                    char[] buffer = null;
                    // mapIdx marks where the stretch of characters not yet copied into buffer
                    // begins, and -1 means a run of stars is being skipped. bufIdx is the write
                    // position in buffer.
                    int bufIdx = 0, mapIdx = 0;
                    // tilde is true right after an unescaped '*' and is used to spot the next star
                    // in a run. tildeFlag is true while a '~' is waiting for the character it
                    // escapes.
                    bool tilde = false;
                    bool hasFlag = false;
                    bool hasPairedFlag = false;
                    bool tildeFlag = false;

                    pos = 0;
                    for (; pos < chars.Length; pos++)
                    {
                        switch (chars[pos])
                        {
                            case '*':
                            case '?':
                                // An escaped '*' or '?' is literal: it neither counts as a
                                // wildcard nor starts a run of stars.
                                if (tildeFlag)
                                {
                                    hasPairedFlag = true;
                                    tildeFlag = false;
                                }
                                else
                                {
                                    hasFlag = true;
                                    if (chars[pos] == '*')
                                    {
                                        // Second or later star in a row: the stretch up to it is
                                        // copied, and mapIdx=-1 skips it, so "a***b" keeps a
                                        // single '*'.
                                        if (tilde)
                                        {
                                            if (mapIdx > 0)
                                            {
                                                Array.Copy(chars, mapIdx, buffer, bufIdx, (pos - mapIdx));
                                                bufIdx += (pos - mapIdx);
                                            }
                                            else if (mapIdx > -1)
                                            {
                                                // The first collapse creates the buffer, sized
                                                // beyond the input length to leave room for the
                                                // tildes that later steps insert, and copies the
                                                // prefix, including the first star.
                                                buffer = new char[(chars.Length << 1) - pos];
                                                bufIdx = pos;
                                                Array.Copy(chars, 0, buffer, 0, bufIdx);
                                            }
                                            mapIdx = -1;
                                        }
                                        else
                                        {
                                            tilde = true;
                                        }
                                    }
                                    else if (tilde)
                                    {
                                        // A '?' ends a run of stars, and copying resumes from
                                        // here.
                                        tilde = false;
                                        if (mapIdx < 0)
                                        {
                                            mapIdx = pos;
                                        }
                                    }
                                }
                                break;
                            case '~':
                                if (tildeFlag)
                                {
                                    // A tilde pair. It is kept in the text, and a matching
                                    // unescape step or the wildcard matcher handles it later.
                                    hasPairedFlag = true;
                                    tildeFlag = false;
                                    // Flag 1 writes the pair out as four tildes, so that after one
                                    // level of unescaping two literal tildes remain. For example,
                                    // "a~~*" becomes "A~~~~*".
                                    if (regexFlag == REGEX_TILDE_DOUBLEASDOUBLE)
                                    {
                                        if (bufIdx < 1)
                                        {
                                            buffer = new char[(chars.Length << 1) - pos + 1];
                                            bufIdx = pos + 1;
                                            Array.Copy(chars, 0, buffer, 0, bufIdx);
                                        }
                                        else
                                        {
                                            Array.Copy(chars, mapIdx, buffer, bufIdx, (pos + 1 - mapIdx));
                                            bufIdx += (pos + 1 - mapIdx);
                                        }
                                        buffer[bufIdx++] = '~';
                                        buffer[bufIdx++] = '~';
                                        // Copying resumes after the pair, which has already been
                                        // written.
                                        mapIdx = pos + 1;
                                    }
                                }
                                else
                                {
                                    // A '~' also ends a run of stars before starting its own
                                    // escape.
                                    if (tilde)
                                    {
                                        tilde = false;
                                        if (mapIdx < 0)
                                        {
                                            mapIdx = pos;
                                        }
                                    }
                                    tildeFlag = true;
                                }
                                break;
                            default:
                                if (tildeFlag)
                                {
                                    // Flag 2 removes the lone tilde and keeps the character. For
                                    // example, "~a*" becomes the wildcard "A*".
                                    if (regexFlag == REGEX_TILDE_SINGLEASNONE)
                                    {
                                        if (buffer == null)
                                        {
                                            buffer = new char[chars.Length - 1];
                                            // pos-1 stops the copy before the tilde being removed.
                                            bufIdx = pos - 1;
                                            Array.Copy(chars, 0, buffer, 0, bufIdx);
                                        }
                                        else if (pos - 1 > mapIdx)
                                        {
                                            Array.Copy(chars, mapIdx, buffer, bufIdx, (pos - 1 - mapIdx));
                                            bufIdx += (pos - 1 - mapIdx);
                                        }

                                        mapIdx = pos;
                                    }
                                    else
                                    {
                                        // Flags 1 and 3 keep a lone tilde as literal text by
                                        // doubling it into an escaped tilde. For example, "~a*"
                                        // becomes "~~A*" under flag 3.
                                        hasPairedFlag = true;
                                        // The buffer starts with room for the extra tildes, and
                                        // the prefix copied includes the lone tilde itself.
                                        if (bufIdx < 1)
                                        {
                                            // "REGEX_TILDE_DOUBLEASDOUBLE" will double tilde count 
                                            buffer = new char[chars.Length + ((regexFlag == REGEX_TILDE_DOUBLEASDOUBLE)
                                                    ? (chars.Length - pos) : ((chars.Length - pos) >> 1) + 1)];
                                            bufIdx = pos;
                                            Array.Copy(chars, 0, buffer, 0, bufIdx);
                                        }
                                        else
                                        {
                                            Array.Copy(chars, mapIdx, buffer, bufIdx, (pos - mapIdx));
                                            bufIdx += (pos - mapIdx);
                                        }
                                        // The doubled tilde follows the copied one, and copying
                                        // resumes at the current character.
                                        buffer[bufIdx++] = '~';
                                        mapIdx = pos;
                                    }
                                    tildeFlag = false;
                                }
                                else if (tilde)
                                {
                                    tilde = false;
                                    if (mapIdx < 0)
                                    {
                                        mapIdx = pos;
                                    }
                                }
                                break;
                        }
                    }
                    // The key ended with a lone tilde that escapes nothing.
                    if (tildeFlag)
                    {
                        if (regexFlag == REGEX_TILDE_SINGLEASNONE)
                        {
                            if (buffer == null)
                            {
                                // Flag 2 with nothing copied yet: the final tilde is cut off and
                                // the rest goes to the wildcard matcher.
                                if (hasFlag)
                                {
                                    buffer = new char[chars.Length - 1];
                                    Array.Copy(chars, 0, buffer, 0, buffer.Length);
                                    return new StringMatcherCriteriaWildcard(buffer, caseSensitive, false);
                                }

                                if (hasPairedFlag)
                                {
                                    // Unescape: each "~x" becomes "x" by shifting the characters
                                    // left over the final tilde. For example, "A~?B~" gives "A?B".
                                    for (pos = 0; pos < (chars.Length - 1); pos++)
                                    {
                                        if (chars[pos] == '~')
                                        {
                                            chars[pos - bufIdx] = chars[pos + 1];
                                            bufIdx++;
                                            pos++;
                                        }
                                        else if (bufIdx > 0)
                                        {
                                            chars[pos - bufIdx] = chars[pos];
                                        }
                                    }
                                    return CreateSimpleStringMatcher(new string(chars, 0, chars.Length - 1 - bufIdx), caseSensitive, globalization);
                                }

                                // No wildcard and no escape remains, so an exact match on the key
                                // minus its final tilde is enough.
                                return CreateSimpleStringMatcher(key.Substring(0, key.Length - 1), caseSensitive, globalization);
                            }

                            // Copies the pending stretch but stops before the final tilde, which
                            // flag 2 drops.
                            if (mapIdx > 0)
                            {
                                Array.Copy(chars, mapIdx, buffer, bufIdx, (chars.Length - 1 - mapIdx));
                                bufIdx += (chars.Length - 1 - mapIdx);
                            }

                            // Trims the buffer to its used length, because the wildcard matcher
                            // takes the whole array.
                            if (hasFlag)
                            {
                                if (buffer.Length != bufIdx)
                                {
                                    chars = new char[bufIdx];
                                    Array.Copy(buffer, 0, chars, 0, bufIdx);
                                    buffer = chars;
                                }
                                return new StringMatcherCriteriaWildcard(buffer, caseSensitive, false);
                            }

                            // Same unescape as above, done in place in the buffer. Its pairing
                            // matches the scan, so the read of pos+1 stays inside the copied text.
                            if (hasPairedFlag)
                            {
                                int shift = 0;
                                for (pos = 0; pos < bufIdx; pos++)
                                {
                                    if (buffer[pos] == '~')
                                    {
                                        buffer[pos - shift] = buffer[pos + 1];
                                        shift++;
                                        pos++;
                                    }
                                    else if (shift > 0)
                                    {
                                        buffer[pos - shift] = buffer[pos];
                                    }
                                }
                                return CreateSimpleStringMatcher(new string(buffer, 0, bufIdx - shift), caseSensitive, globalization);
                            }

                            return CreateSimpleStringMatcher(new string(buffer, 0, bufIdx), caseSensitive, globalization);
                        }

                        // Flags 1 and 3 keep the trailing tilde as literal text.
                        if (bufIdx < 1)
                        {
                            if (hasFlag)
                            {
                                // Appends a second tilde so the wildcard matcher sees an escaped
                                // tilde. For example, "a*~" becomes "A*~~".
                                buffer = new char[chars.Length + 1];
                                Array.Copy(chars, 0, buffer, 0, chars.Length);
                                buffer[chars.Length] = '~';
                                return new StringMatcherCriteriaWildcard(buffer, caseSensitive, false);
                            }

                            if (hasPairedFlag)
                            {
                                for (pos = 0; pos < (chars.Length - 1); pos++)
                                {
                                    if (chars[pos] == '~')
                                    {
                                        chars[pos - bufIdx] = chars[pos + 1];
                                        bufIdx++;
                                        pos++;
                                    }
                                    else if (bufIdx > 0)
                                    {
                                        chars[pos - bufIdx] = chars[pos];
                                    }
                                }
                                // After unescaping everything before it, the trailing tilde is put
                                // back as a literal character.
                                chars[chars.Length - 1 - bufIdx] = '~';
                                return CreateSimpleStringMatcher(new string(chars, 0, chars.Length - bufIdx), caseSensitive, globalization);
                            }

                            // Nothing to rewrite, so the key, trailing tilde included, is an exact
                            // match.
                            return CreateSimpleStringMatcher(key, caseSensitive, globalization);
                        }

                        // Copies the pending stretch, leaving out the final tilde, which is added
                        // back below.
                        if (mapIdx > 0)
                        {
                            Array.Copy(chars, mapIdx, buffer, bufIdx, (chars.Length - 1 - mapIdx));
                            bufIdx += (chars.Length - 1 - mapIdx);
                        }

                        if (hasFlag)
                        {
                            // The array must be exactly bufIdx+2 long to hold the escaped trailing
                            // tilde.
                            if (buffer.Length != (bufIdx + 2))
                            {
                                chars = new char[bufIdx + 2];
                                Array.Copy(buffer, 0, chars, 0, bufIdx);
                                buffer = chars;
                            }
                            buffer[bufIdx] = '~';
                            buffer[bufIdx + 1] = '~';
                            return new StringMatcherCriteriaWildcard(buffer, caseSensitive, false);
                        }

                        // Unescapes the buffer in place, then appends the trailing tilde as a
                        // literal character.
                        if (hasPairedFlag)
                        {
                            int shift = 0;
                            for (pos = 0; pos < bufIdx; pos++)
                            {
                                if (buffer[pos] == '~')
                                {
                                    buffer[pos - shift] = buffer[pos + 1];
                                    shift++;
                                    pos++;
                                }
                                else if (shift > 0)
                                {
                                    buffer[pos - shift] = buffer[pos];
                                }
                            }
                            buffer[bufIdx - shift] = '~';
                            return CreateSimpleStringMatcher(new string(buffer, 0, bufIdx - shift + 1), caseSensitive, globalization);
                        }

                        // No escapes or wildcards remain, so the tilde is just appended to the
                        // copied text.
                        buffer[bufIdx++] = '~';
                        return CreateSimpleStringMatcher(new string(buffer, 0, bufIdx), caseSensitive, globalization);
                    }

                    // No trailing tilde and nothing rewritten: the upper-cased scan array can be
                    // used directly.
                    if (buffer == null)
                    {
                        if (hasFlag)
                        {
                            return new StringMatcherCriteriaWildcard(chars, caseSensitive, false);
                        }

                        if (hasPairedFlag)
                        {
                            // The scan pairs tildes the same way this loop does and left no tilde
                            // pending, so a '~' here always has a following character.
                            for (pos = 0; pos < chars.Length; pos++)
                            {
                                if (chars[pos] == '~')
                                {
                                    chars[pos - bufIdx] = chars[pos + 1];
                                    bufIdx++;
                                    pos++;
                                }
                                else if (bufIdx > 0)
                                {
                                    chars[pos - bufIdx] = chars[pos];
                                }
                            }
                            return CreateSimpleStringMatcher(new string(chars, 0, chars.Length - bufIdx), caseSensitive, globalization);
                        }

                        // No wildcard and no escape: an exact match on the original key.
                        return CreateSimpleStringMatcher(key, caseSensitive, globalization);
                    }

                    // Copies the remaining stretch after the last rewrite into the buffer.
                    if (mapIdx > 0)
                    {
                        Array.Copy(chars, mapIdx, buffer, bufIdx, (chars.Length - mapIdx));
                        bufIdx += (chars.Length - mapIdx);
                    }

                    // Trims the buffer to its used length for the wildcard matcher.
                    if (hasFlag)
                    {
                        if (buffer.Length != bufIdx)
                        {
                            chars = new char[bufIdx];
                            Array.Copy(buffer, 0, chars, 0, bufIdx);
                            buffer = chars;
                        }
                        return new StringMatcherCriteriaWildcard(buffer, caseSensitive, false);
                    }

                    // Unescapes the buffer in place. For example, "A~~B" becomes "A~B", and
                    // bufIdx-shift is the new length.
                    if (hasPairedFlag)
                    {
                        int shift = 0;
                        for (pos = 0; pos < bufIdx; pos++)
                        {
                            if (buffer[pos] == '~')
                            {
                                buffer[pos - shift] = buffer[pos + 1];
                                shift++;
                                pos++;
                            }
                            else if (shift > 0)
                            {
                                buffer[pos - shift] = buffer[pos];
                            }
                        }
                        return CreateSimpleStringMatcher(new string(buffer, 0, bufIdx - shift), caseSensitive, globalization);
                    }

                    return CreateSimpleStringMatcher(new string(buffer, 0, bufIdx), caseSensitive, globalization);
                }
            }
            else
            {
                // No tilde in the key, so '*' and '?' are always wildcards.
                if ((pos = key.IndexOf('*')) < 0)
                {
                    // Only '?' wildcards, so there is no star shape to simplify.
                    return key.IndexOf('?') < 0
                        ? CreateSimpleStringMatcher(key, caseSensitive, globalization)
                        : new StringMatcherCriteriaWildcard((caseSensitive ? key : key.ToUpper()).ToCharArray(), caseSensitive, false);
                }

                // Starts just after the first '*'. If that star is the final character, nothing
                // can be collapsed.
                pos++;
                char[] chars = (caseSensitive ? key : key.ToUpper()).ToCharArray();
                if (pos < chars.Length)
                {
                    // Starts true because the character before pos is that first star.
                    bool tilde = true;
                    char[] buffer = null;
                    int bufIdx = 0, mapIdx = 0;

                    for (; pos < chars.Length; pos++)
                    {
                        if (chars[pos] == '*')
                        {
                            if (tilde)
                            {
                                if (mapIdx > 0)
                                {
                                    Array.Copy(chars, mapIdx, buffer, bufIdx, (pos - mapIdx));
                                    bufIdx += (pos - mapIdx);
                                }
                                else if (mapIdx > -1)
                                {
                                    // The buffer is created only when a second star in a row is
                                    // found, so one character is always dropped and length minus
                                    // one is enough.
                                    buffer = new char[chars.Length - 1];
                                    bufIdx = pos;
                                    Array.Copy(chars, 0, buffer, 0, bufIdx);
                                }
                                mapIdx = -1;
                            }
                            else
                            {
                                tilde = true;
                            }
                        }
                        else if (tilde)
                        {
                            tilde = false;
                            if (mapIdx < 0)
                            {
                                mapIdx = pos;
                            }
                        }
                    }
                    // Makes chars the collapsed pattern. For example, "a**b*" becomes "A*B*" and
                    // "**abc**" becomes "*ABC*".
                    if (bufIdx > 0)
                    {
                        if (mapIdx > 0)
                        {
                            Array.Copy(chars, mapIdx, buffer, bufIdx, (chars.Length - mapIdx));
                            bufIdx += chars.Length - mapIdx;
                        }
                        if (buffer.Length == bufIdx)
                        {
                            chars = buffer;
                        }
                        else
                        {
                            chars = new char[bufIdx];
                            Array.Copy(buffer, 0, chars, 0, bufIdx);
                        }
                    }
                }

                // Sorts the collapsed pattern by where its stars are. Any inner '*' or '?' means a
                // general wildcard.
                if (chars[0] == '*')
                {
                    if (chars.Length == 1)
                    {
                        // A lone "*" accepts every string. DenyAllString and MatchAllString look
                        // for this matcher's Key "*".
                        return new StringMatcherCriteriaNone(true);
                    }

                    // "*text*" with no inner wildcard becomes a substring test. For example,
                    // "*ABC*" tests containment of "ABC".
                    if (chars[chars.Length - 1] == '*')
                    {
                        pos = chars.Length - 2;
                        for (; pos > 0; pos--)
                        {
                            switch (chars[pos])
                            {
                                case '*':
                                case '?':
                                    return new StringMatcherCriteriaWildcard(chars, caseSensitive, false);
                            }
                        }
                        return new StringMatcherCriteriaContains(
                            new string(chars, 1, chars.Length - 2), caseSensitive, globalization);
                    }
                    // A leading star only: the characters after it are checked for wildcards, down
                    // to index 1.
                    pos = chars.Length - 1;
                    for (; pos > 0; pos--)
                    {
                        switch (chars[pos])
                        {
                            case '*':
                            case '?':
                                return new StringMatcherCriteriaWildcard(chars, caseSensitive, false);
                        }
                    }
                    // "*text" becomes a suffix test on the text after the star.
                    return new StringMatcherCriteriaEnds(new string(chars, 1, chars.Length - 1), caseSensitive, globalization);
                }
                else if (chars[chars.Length - 1] == '*')
                {
                    // A trailing star only: the scan also checks index 0, since the first
                    // character is not a star here.
                    pos = chars.Length - 2;
                    for (; pos > -1; pos--)
                    {
                        switch (chars[pos])
                        {
                            case '*':
                            case '?':
                                return new StringMatcherCriteriaWildcard(chars, caseSensitive, false);
                        }
                    }
                    // "text*" becomes a prefix test on the text before the star.
                    return new StringMatcherCriteriaStarts(new string(chars, 0, chars.Length - 1),  caseSensitive, globalization);
                }
                else
                {
                    // Stars appear only in the middle, e.g. "A*B", and the general wildcard
                    // matcher handles them.
                    return new StringMatcherCriteriaWildcard(chars, caseSensitive, false);
                }
            }
        }

        /// <summary>
        /// Debug text that shows the operator, the raw key and the matcher's key side by side, so
        /// the effect of parsing can be seen.
        /// </summary>
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(this.OperatorString);
            sb.Append("Original: [");
            sb.Append(_key);
            sb.Append("]; CriteriaString: [");
            sb.Append(_matcher.Key);
            sb.Append(']');
            return sb.ToString();
        }
    }

    /// <summary>
    /// Equality and ordering by the collation rules of GlobalizationSettings. When the compared
    /// node already carries a collation key, it compares collation keys instead of strings.
    /// </summary>
    internal class StringMatcherCriteriaCollation : IStringMatcherCriteria, Aspose.Cells.CellsSs.IStringMatcher
    {
        readonly bool _caseSensitive;
        readonly FormulaCalcNodeString _key = null;
        /// <summary>
        /// Used in every comparison without a null check, so it must be set whenever this class is
        /// built.
        /// </summary>
        readonly GlobalizationSettings _globalization = null;

        /// <summary>
        /// Both two-argument constructors compare without regard to case.
        /// </summary>
        internal StringMatcherCriteriaCollation(string key, GlobalizationSettings globalization)
        {
            _key = new FormulaCalcNodeString(key);
            _caseSensitive = false;
            _globalization = globalization;
        }

        internal StringMatcherCriteriaCollation(FormulaCalcNodeString key, GlobalizationSettings globalization)
        {
            _key = key;
            _caseSensitive = false;
            _globalization = globalization;
        }

        internal StringMatcherCriteriaCollation(
            string key, bool caseSensitive, GlobalizationSettings globalization)
        {
            _key = new FormulaCalcNodeString(key);
            _caseSensitive = caseSensitive;
            _globalization = globalization;
        }

        public IStringMatcherCriteria DeriveInstance(string key)
        {
            return new StringMatcherCriteriaCollation(key, _caseSensitive, _globalization);
        }

        /// <summary>
        /// A case-sensitive copy builds a new node from the text, while a case-insensitive copy
        /// reuses the node, including any collation key already computed on it.
        /// </summary>
        public IStringMatcherCriteria DeriveInstance(FormulaCalcNodeString key)
        {
            return _caseSensitive
                ? (IStringMatcherCriteria)new StringMatcherCriteriaCollation(key.StringValue, _caseSensitive, _globalization)
                : new StringMatcherCriteriaCollation(key, _globalization);
        }

        /// <summary>
        /// Reports itself as not a regex, so equal or not-equal criteria using it expose
        /// FiniteMatchedString and FiniteDeniedString.
        /// </summary>
        public bool IsRegex
        {
            get { return false; }
        }

        public string Key
        {
            get { return _key.StringValue; }
        }

        public bool CaseSensitive
        {
            get { return _caseSensitive; }
        }

        /// <summary>
        /// Collation keys are used only when the value node already has one, and this matcher's own
        /// key is computed lazily and stored on the key node.
        /// </summary>
        public bool Match(FormulaCalcNodeString ns)
        {
            if (ns.CollationKey != null)
            {
                if (_key.CollationKey == null)
                {
                    _key.InitCollationKey(_globalization, !_caseSensitive);
                }
                return _key.CollationKey.CompareTo(ns.CollationKey) == 0;
            }

            // The third argument is the inverted case flag, so a case-insensitive matcher passes
            // true.
            return _globalization.Compare(_key.StringValue, ns.StringValue, !_caseSensitive) == 0;
        }

        public bool Match(string sv)
        {
            return _globalization.Compare(_key.StringValue, sv, !_caseSensitive) == 0;
        }

        /// <summary>
        /// Sign is the key's order relative to sv. CriteriaString negates it to get the value's
        /// order.
        /// </summary>
        public int Compare(string sv)
        {
            return _globalization.Compare(_key.StringValue, sv, !_caseSensitive);
        }

        /// <summary>
        /// Ordering counterpart of Match(node), using the same lazy collation key.
        /// </summary>
        public int Compare(FormulaCalcNodeString ns)
        {
            if (ns.CollationKey != null)
            {
                if (_key.CollationKey == null)
                {
                    _key.InitCollationKey(_globalization, !_caseSensitive);
                }
                return _key.CollationKey.CompareTo(ns.CollationKey);
            }
            return _globalization.Compare(_key.StringValue, ns.StringValue, !_caseSensitive);
        }
    }

    /// <summary>
    /// Substring test made for "*text*" patterns. With globalization, a value that is equal to the
    /// whole key under collation also matches.
    /// </summary>
    internal class StringMatcherCriteriaContains : IStringMatcherCriteria, Aspose.Cells.CellsSs.IStringMatcher
    {
        /// <summary>
        /// m_Lower is the key lower-cased once in the constructor, and is null when the match is
        /// case-sensitive.
        /// </summary>
        private readonly string m_Key, m_Lower;
        private readonly bool m_CaseSensitive;
        private readonly GlobalizationSettings m_Globalization;
        /// <summary>
        /// Collation key for m_Key, computed on the first node comparison that needs one and then
        /// reused.
        /// </summary>
        private IComparable m_CollationKey = null;

        public StringMatcherCriteriaContains(
            string key, bool caseSensitive, GlobalizationSettings globalization)
        {
            m_Key = key;
            m_CaseSensitive = caseSensitive;
            m_Globalization = globalization;

            // Pre-lowering the key with the same culture used later on each value avoids lowering
            // the key on every match.
            if (caseSensitive)
            {
                m_Lower = null;
            }
            else if (globalization == null)
            {
                m_Lower = key.ToLower(CultureInfo.InvariantCulture);
            }
            else
            {
                m_Lower = key.ToLower(globalization.CultureInfo);
            }
        }

        public IStringMatcherCriteria DeriveInstance(string key)
        {
            return new StringMatcherCriteriaContains(key, m_CaseSensitive, m_Globalization);
        }

        public IStringMatcherCriteria DeriveInstance(FormulaCalcNodeString key)
        {
            return new StringMatcherCriteriaContains(key.StringValue, m_CaseSensitive, m_Globalization);
        }

        /// <summary>
        /// The case-sensitive path uses String.Contains, an ordinal substring search.
        /// </summary>
        public bool Match(string sv)
        {
            if (m_CaseSensitive)
            {
                // Without globalization this fallback is false. With it, whole-string collation
                // equality counts as a match.
                return sv.Contains(m_Key) ||
                    (m_Globalization == null ? false : m_Globalization.Compare(m_Key, sv, false) == 0);
            }

            if (m_Globalization == null)
            {
                return sv.ToLower(CultureInfo.InvariantCulture).Contains(m_Lower);
            }

            // Case-insensitive with globalization: both sides are lowered with the settings'
            // culture, then collation equality is the fallback.
            return sv.ToLower(m_Globalization.CultureInfo).Contains(m_Lower) ? true :
                m_Globalization.Compare(m_Key, sv, true) == 0;
        }

        /// <summary>
        /// Reports itself as a regex, so criteria using it never expose a finite match list.
        /// </summary>
        public bool IsRegex
        {
            get { return true; }
        }

        public string Key
        {
            get { return m_Key; }
        }

        /// <summary>
        /// Same decisions as Match(string), except that the last step uses collation keys when the
        /// node has one.
        /// </summary>
        public bool Match(FormulaCalcNodeString ns)
        {
            if (m_CaseSensitive)
            {
                if (ns.StringValue.Contains(m_Key))
                    return true;
                if (m_Globalization == null)
                    return false;
            }
            else
            {
                if (m_Globalization == null)
                    return ns.StringValue.ToLower(CultureInfo.InvariantCulture).Contains(m_Lower);

                if (ns.StringValue.ToLower(m_Globalization.CultureInfo).Contains(m_Lower))
                    return true;
            }

            // Only reached when m_Globalization is set: every path without globalization has
            // already returned.
            if (ns.CollationKey != null)
            {
                if (m_CollationKey == null)
                {
                    m_CollationKey = m_Globalization.GetCollationKey(m_Key, !m_CaseSensitive);
                }
                return m_CollationKey.CompareTo(ns.CollationKey) == 0;
            }

            return m_Globalization.Compare(m_Key, ns.StringValue, !m_CaseSensitive) == 0;
        }

        /// <summary>
        /// Returns 0 for a match and 1 otherwise. This is a match flag and not an ordering, so
        /// ordered operators get no real order from it.
        /// </summary>
        public int Compare(string sv)
        {
            return Match(sv) ? 0 : 1;
        }

        public int Compare(FormulaCalcNodeString ns)
        {
            return Match(ns) ? 0 : 1;
        }
    }

    /// <summary>
    /// Suffix test made for "*text" patterns, with the same collation fallback on whole-string
    /// equality as the substring matcher.
    /// </summary>
    internal class StringMatcherCriteriaEnds : IStringMatcherCriteria, Aspose.Cells.CellsSs.IStringMatcher
    {
        private readonly string m_Key;
        private readonly bool m_CaseSensitive;
        private readonly GlobalizationSettings m_Globalization;
        private IComparable m_CollationKey = null;

        public StringMatcherCriteriaEnds(
            string key, bool caseSensitive, GlobalizationSettings globalization)
        {
            m_Key = key;
            m_CaseSensitive = caseSensitive;
            m_Globalization = globalization;
        }

        public IStringMatcherCriteria DeriveInstance(string key)
        {
            return new StringMatcherCriteriaEnds(key, m_CaseSensitive, m_Globalization);
        }

        public IStringMatcherCriteria DeriveInstance(FormulaCalcNodeString key)
        {
            return new StringMatcherCriteriaEnds(key.StringValue, m_CaseSensitive, m_Globalization);
        }

        /// <summary>
        /// A suffix match is tried first, then whole-string collation equality when globalization
        /// is set.
        /// </summary>
        public bool Match(string sv)
        {
            if (m_CaseSensitive)
            {
                // String.EndsWith(string) compares with the current culture.
                if (sv.EndsWith(m_Key))
                    return true;
            }
            else
            {
                if (Aspose.Cells.Internal.Porting.PalString.EndsWithIgnoreCase(sv, m_Key))
                    return true;
            }

            // Without globalization a failed suffix test is final.
            return m_Globalization == null ? false
                : m_Globalization.Compare(m_Key, sv, !m_CaseSensitive) == 0;
        }

        public bool IsRegex
        {
            get { return true; }
        }

        public string Key
        {
            get { return m_Key; }
        }

        /// <summary>
        /// Node form of the suffix test, with the same fallback, using the lazily cached collation
        /// key when the node has one.
        /// </summary>
        public bool Match(FormulaCalcNodeString ns)
        {
            if (m_CaseSensitive)
            {
                if (ns.StringValue.EndsWith(m_Key))
                    return true;
            }
            else
            {
                if (Aspose.Cells.Internal.Porting.PalString.EndsWithIgnoreCase(ns.StringValue, m_Key))
                    return true;
            }
            
            if (m_Globalization == null)
                return false;

            if (ns.CollationKey != null)
            {
                if (m_CollationKey == null)
                {
                    m_CollationKey = m_Globalization.GetCollationKey(m_Key, !m_CaseSensitive);
                }
                return m_CollationKey.CompareTo(ns.CollationKey) == 0;
            }

            return m_Globalization.Compare(m_Key, ns.StringValue, !m_CaseSensitive) == 0;
        }

        /// <summary>
        /// Returns 0 for a match and 1 otherwise, like the substring matcher.
        /// </summary>
        public int Compare(string sv)
        {
            return Match(sv) ? 0 : 1;
        }

        public int Compare(FormulaCalcNodeString ns)
        {
            return Match(ns) ? 0 : 1;
        }
    }
    
    /// <summary>
    /// Accepts any string of a fixed length, whatever its characters. Its Key is shown as that many
    /// '?' characters.
    /// </summary>
    internal class StringMatcherCriteriaLength : IStringMatcherCriteria, Aspose.Cells.CellsSs.IStringMatcher
    {
        private readonly int mLength;

        public StringMatcherCriteriaLength(int length)
        {
            mLength = length;
        }

        /// <summary>
        /// The key is ignored: a derived instance keeps the same length.
        /// </summary>
        public IStringMatcherCriteria DeriveInstance(string key)
        {
            return new StringMatcherCriteriaLength(mLength);
        }

        public IStringMatcherCriteria DeriveInstance(FormulaCalcNodeString key)
        {
            return new StringMatcherCriteriaLength(mLength);
        }

        public bool Match(string sv)
        {
            return sv.Length == mLength;
        }

        public bool IsRegex
        {
            get { return true; }
        }

        /// <summary>
        /// For example, length 3 gives "???", built on each call.
        /// </summary>
        public string Key
        {
            get { return new string('?', mLength); }
        }

        public bool Match(FormulaCalcNodeString ns)
        {
            return ns.StringValue.Length == mLength;
        }

        /// <summary>
        /// Compares by length only. For example, length 3 against "ab" gives 1, and against "abcd"
        /// gives -1.
        /// </summary>
        public int Compare(string sv)
        {
            return mLength - sv.Length;
        }

        public int Compare(FormulaCalcNodeString ns)
        {
            return mLength - ns.StringValue.Length;
        }
    }
    
    /// <summary>
    /// Constant matcher that gives the same answer for every string. BuildStringMatcher uses it
    /// with true for a lone "*" pattern.
    /// </summary>
    internal class StringMatcherCriteriaNone : IStringMatcherCriteria, Aspose.Cells.CellsSs.IStringMatcher
    {
        private readonly bool mMatched;

        public StringMatcherCriteriaNone(bool matched)
        {
            mMatched = matched;
        }

        public IStringMatcherCriteria DeriveInstance(string key)
        {
            return new StringMatcherCriteriaNone(mMatched);
        }

        public IStringMatcherCriteria DeriveInstance(FormulaCalcNodeString key)
        {
            return new StringMatcherCriteriaNone(mMatched);
        }

        public bool Match(string sv)
        {
            return mMatched;
        }

        public bool IsRegex
        {
            get { return true; }
        }

        public string Key
        {
            // "*" when it accepts everything, which is what DenyAllString and MatchAllString test
            // for, and an empty string otherwise.
            get { return mMatched ? "*" : ""; }
        }

        public bool Match(FormulaCalcNodeString ns)
        {
            return mMatched;
        }

        /// <summary>
        /// Returns 0 when accepting everything, and -1 otherwise.
        /// </summary>
        public int Compare(string sv)
        {
            return mMatched ? 0 : -1;
        }

        public int Compare(FormulaCalcNodeString ns)
        {
            return mMatched ? 0 : -1;
        }
    }
}
