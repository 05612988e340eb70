/*
 * Matches values that begin with a fixed key and, failing that, values the globalization settings
 * judge equal to the whole key. Each Match and Compare first runs a prefix test: StartsWith when
 * case-sensitive, PalString.StartsWithIgnoreCase otherwise. Only when that test fails does it
 * compare the whole key with the whole value, through GlobalizationSettings when present. For
 * FormulaCalcNodeString values that carry a collation key, the key's own collation key is built on
 * first need, cached, and compared instead of the strings. DeriveInstance keeps the case and
 * globalization settings for a new key.
 */
using System;

using Aspose.Cells.CellsSs;
using Aspose.Cells.Internal.Porting;

namespace Aspose.Cells.FormulaModel
{

    internal class StringMatcherCriteriaStarts : IStringMatcherCriteria, IStringMatcher
    {
        readonly string m_Key;

        readonly bool m_CaseSensitive;

        readonly GlobalizationSettings m_Globalization;

        /// <summary>
        /// Lazily built collation key for m_Key and the only field that is not readonly. It is set
        /// by the first node comparison that needs it and then reused. It depends only on readonly
        /// fields, so it never needs resetting.
        /// </summary>
        IComparable m_CollationKey;

        public StringMatcherCriteriaStarts(string key, bool caseSensitive, GlobalizationSettings globalization)
        {
            this.m_Key = key;
            this.m_CaseSensitive = caseSensitive;
            this.m_Globalization = globalization;
        }

        public IStringMatcherCriteria DeriveInstance(string key)
        {
            return new StringMatcherCriteriaStarts(key, this.m_CaseSensitive, this.m_Globalization);
        }

        public IStringMatcherCriteria DeriveInstance(FormulaCalcNodeString key)
        {
            return new StringMatcherCriteriaStarts(key.StringValue, this.m_CaseSensitive, this.m_Globalization);
        }

        public bool Match(String sv)
        {
            if (this.m_CaseSensitive)
            {
                // Prefix test: key "ab" matches "abc" and "ab" but not "a".
                if (sv.StartsWith(this.m_Key))
                {
                    return true;
                }
            }
            else
            {
                if (PalString.StartsWithIgnoreCase(sv, this.m_Key))
                {
                    return true;
                }
            }

            // Without globalization settings a failed prefix test is final. With them, the whole
            // key must compare equal to the whole value, so a value without the prefix matches
            // only when the settings treat the two strings as equivalent.
            if (this.m_Globalization != null)
            {
                return this.m_Globalization.Compare(this.m_Key, sv, !this.m_CaseSensitive) == 0;
            }

            return false;
        }

        public bool IsRegex
        {
            get { return true; }
        }

        public string Key => this.m_Key;

        public bool Match(FormulaCalcNodeString ns)
        {
            if (this.m_CaseSensitive)
            {
                if (ns.StringValue.StartsWith(this.m_Key))
                {
                    return true;
                }
            }
            else
            {
                if (PalString.StartsWithIgnoreCase(ns.StringValue, this.m_Key))
                {
                    return true;
                }
            }

            if (this.m_Globalization == null)
            {
                return false;
            }
            else
            {
                // When the node carries a precomputed collation key, the cached key for m_Key,
                // built with the same case flag, is compared to it in place of the strings.
                if (ns.CollationKey != null)
                {
                    if (this.m_CollationKey == null)
                    {
                        this.m_CollationKey = this.m_Globalization.GetCollationKey(this.m_Key, !this.m_CaseSensitive);
                    }

                    return this.m_CollationKey.CompareTo(ns.CollationKey) == 0;
                }
                else
                {
                    return this.m_Globalization.Compare(this.m_Key, ns.StringValue, !this.m_CaseSensitive) == 0;
                }
            }
        }

        public int Compare(string sv)
        {
            // Any value starting with the key compares as 0, so prefixed values count as equal.
            // Other values get the sign of the key against the value; for example, key "b" against
            // "a" is positive.
            if (this.m_CaseSensitive)
            {
                if (sv.StartsWith(this.m_Key))
                {
                    return 0;
                }
            }
            else
            {
                if (PalString.StartsWithIgnoreCase(sv, this.m_Key))
                {
                    return 0;
                }
            }

            if (this.m_Globalization == null)
            {
                // Without settings this String.Compare overload uses the current culture, unlike
                // the invariant culture in StringMatcherCriteriaSimple.
                return String.Compare(this.m_Key, sv, !this.m_CaseSensitive);
            }
            else
            {
                return this.m_Globalization.Compare(this.m_Key, sv, !this.m_CaseSensitive);
            }
        }

        public int Compare(FormulaCalcNodeString ns)
        {
            if (this.m_CaseSensitive)
            {
                if (ns.StringValue.StartsWith(this.m_Key))
                {
                    return 0;
                }
            }
            else
            {
                if (PalString.StartsWithIgnoreCase(ns.StringValue, this.m_Key))
                {
                    return 0;
                }
            }

            if (this.m_Globalization == null)
            {
                return String.Compare(this.m_Key, ns.StringValue, !this.m_CaseSensitive);
            }
            else
            {
                if (ns.CollationKey != null)
                {
                    if (this.m_CollationKey == null)
                    {
                        this.m_CollationKey = this.m_Globalization.GetCollationKey(this.m_Key, !this.m_CaseSensitive);
                    }

                    // Unlike Match, the CompareTo result is returned as it is, so it gives order
                    // and not only equality.
                    return this.m_CollationKey.CompareTo(ns.CollationKey);
                }
                else
                {
                    return this.m_Globalization.Compare(this.m_Key, ns.StringValue, !this.m_CaseSensitive);
                }
            }
        }
    }
}
