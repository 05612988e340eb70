/*
 * Layout items carry two positive integer counts. Shared layouts start with only a looked-up name.
 * WithPrimaryCount and WithSecondaryCount check the count, wrap it in an IntegerValue under the
 * matching PropertyNames key, and append it to the receiver. WithEntries appends entries the
 * caller supplies. Every With* method returns the receiver itself so calls can be chained.
 */
using System;

internal abstract partial class LayoutModel : ModelBase
{
    public sealed partial class Layout : NamedItem
    {
        /// <summary>
        /// The first name is the key WithPrimaryCount uses and the second is the key
        /// WithSecondaryCount uses.
        /// </summary>
        static readonly string[] PropertyNames = { StringLookup.Get(-1128118354), StringLookup.Get(-1128119963) };
        public static readonly Layout Option1 = new Layout(StringLookup.Get(-1128120051));
        public static readonly Layout Option2 = new Layout(StringLookup.Get(-1128120012));
        public static readonly Layout Option3 = new Layout(StringLookup.Get(-1128119845));
        public static readonly Layout Option4 = new Layout(StringLookup.Get(-1128119809));
        public static readonly Layout Option5 = new Layout(StringLookup.Get(-1128119838));
        public static readonly Layout Option6 = new Layout(StringLookup.Get(-1128119925));
        public static readonly Layout Option7 = new Layout(StringLookup.Get(-1128119887));
        public static readonly Layout Option8 = new Layout(StringLookup.Get(-1128123543));
        public static readonly Layout Option9 = new Layout(StringLookup.Get(-1128120231));
        public static readonly Layout Option10 = new Layout(StringLookup.Get(-1128120255));
        public Layout WithEntries(LayoutEntry[] items)
        {
            // Covariance passes the caller's array through as is, without copying it.
            PropertyEntry[] entries = items;
            AddEntries(entries);
            return this;
        }
        public Layout WithPrimaryCount(int count)
        {
            // Zero and negatives are rejected. For example, 3 passes, while 0 or -2 throws
            // ArgumentException with the count formatted into the looked-up message, and nothing
            // is appended.
            var invalid = count <= 0;
            if (invalid)
                throw new ArgumentException(string.Format(StringLookup.Get(-1128121202), count));
            PropertyEntry[] entries = { new NamedValue(StringLookup.Get(-1128118354), new IntegerValue(count), Array.Empty<ValueArgument>()) };
            AddEntries(entries);
            return this;
        }
        public Layout WithSecondaryCount(int count)
        {
            // Same rule and message as WithPrimaryCount.
            var invalid = count <= 0;
            if (invalid)
                throw new ArgumentException(string.Format(StringLookup.Get(-1128121202), count));
            PropertyEntry[] entries = { new NamedValue(StringLookup.Get(-1128119963), new IntegerValue(count), Array.Empty<ValueArgument>()) };
            AddEntries(entries);
            return this;
        }
    }
}
