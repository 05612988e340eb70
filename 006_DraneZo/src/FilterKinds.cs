/*
 * Supplies shared filter values: a frozen empty ColumnFilter, two factories that each wrap one
 * FilterTerm in a new ColumnFilter under one of two looked-up names, and two preset FilterTerm
 * values built from looked-up strings.
 */
using System;

internal abstract partial class FilterKinds : ModelBase
{
    public sealed partial class ColumnFilter : NamedItem
    {
        private static readonly string[] propKeys = { StringLookup.GetString(-1128120409) };

        public static readonly ColumnFilter Empty = new ColumnFilter(StringLookup.GetString(-1128120715), Array.Empty<PropertyEntry>()).Freeze();

        public static ColumnFilter CreateIncluding(FilterTerm term)
        {
            // Each call returns a fresh filter whose only entry is the given term, and unlike
            // Empty it is not frozen. CreateExcluding builds the same shape and differs only in
            // the looked-up name.
            ColumnFilter filter = new ColumnFilter(StringLookup.GetString(-1128120736), new PropertyEntry[] { term });

            return filter;
        }

        public static ColumnFilter CreateExcluding(FilterTerm term)
        {
            ColumnFilter filter = new ColumnFilter(StringLookup.GetString(-1128120828), new PropertyEntry[] { term });

            return filter;
        }
    }

    public sealed partial class FilterTerm : NamedValue
    {
        public static readonly FilterTerm Default = new FilterTerm(new StringSource(StringLookup.GetString(-1128120752)));

        public static readonly FilterTerm Alternate = new FilterTerm(new StringSource(StringLookup.GetString(-1128120768)));
    }
}
