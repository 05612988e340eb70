/*
 * Matches a value against a fixed key by whole-string equality, ignoring case unless the
 * three-argument constructor asks otherwise. Match tests equality and Compare gives the order of
 * the key against the value. Both accept either a plain string or a FormulaCalcNodeString's
 * StringValue. DeriveInstance builds a fresh matcher for another key that keeps the same case
 * setting.
 */
using System;
using System.Globalization;

using Aspose.Cells.CellsSs;
using Aspose.Cells.Internal.Porting;

namespace Aspose.Cells.FormulaModel
{
    internal class StringMatcherCriteriaSimple : IStringMatcherCriteria, IStringMatcher
    {
        readonly bool _caseSensitive;
        readonly string _key;

        internal StringMatcherCriteriaSimple(string key)
        {
            this._key = key;
            this._caseSensitive = false;
        }

        internal StringMatcherCriteriaSimple(FormulaCalcNodeString key)
        {
            this._key = key.StringValue;
            this._caseSensitive = false;
        }

        internal StringMatcherCriteriaSimple(string key, bool caseSensitive)
        {
            this._key = key;
            this._caseSensitive = caseSensitive;
        }

        public IStringMatcherCriteria DeriveInstance(string key)
        {
            return new StringMatcherCriteriaSimple(key, this._caseSensitive);
        }

        public IStringMatcherCriteria DeriveInstance(FormulaCalcNodeString key)
        {
            return new StringMatcherCriteriaSimple(key.StringValue, this._caseSensitive);
        }

        public bool IsRegex
        {
            // Only plain equality is tested; no character in the key is treated as a pattern.
            get { return false; }
        }

        public string Key
        {
            get { return this._key; }
        }

        public bool CaseSensitive
        {
            get { return this._caseSensitive; }
        }


        public bool Match(FormulaCalcNodeString ns)
        {
            if (this._caseSensitive)
            {
                // The case-sensitive path uses String.Equals, an ordinal comparison, so "a" and
                // "A" do not match here.
                return this._key.Equals(ns.StringValue);
            }
            else
            {
                return PalString.EqualsIgnoreCase(this._key, ns.StringValue);
            }
        }

        public bool Match(string sv)
        {
            if (this._caseSensitive)
            {
                return this._key.Equals(sv);
            }
            else
            {
                return PalString.EqualsIgnoreCase(this._key, sv);
            }
        }

        public int Compare(string sv)
        {
            // The order is the key relative to the value: key "b" against value "a" gives a
            // positive result. Case is ignored by passing the negated flag, and the invariant
            // culture is used whatever the thread culture is.
            return String.Compare(this._key, sv, !this._caseSensitive, CultureInfo.InvariantCulture);
        }

        public int Compare(FormulaCalcNodeString ns)
        {
            return String.Compare(this._key, ns.StringValue, !this._caseSensitive, CultureInfo.InvariantCulture);
        }


    }
}
