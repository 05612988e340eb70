/*
 * Describes input sources as named items with up to three string properties. Shared options start
 * with only a looked-up name. The With* methods append an entry to the receiving instance and
 * return that same instance, so calls can be chained. Clone gives a separate instance to extend.
 * The options are shared static objects, so appending to one changes it for everyone who uses it.
 */
using System;

internal sealed partial class InputCatalog : ModelBase, IPaperCatalog, ISizeProvider, IPrintable
{
    public sealed partial class InputSource : NamedItem
    {
        /// <summary>
        /// The names are in primary, secondary and tertiary order; each With* method below uses the
        /// same lookup key as its slot here.
        /// </summary>
        static readonly string[] PropertyNames = { StringLookup.Get(-1128121782), StringLookup.Get(-1128121742), StringLookup.Get(-1128121831) };
        public static readonly InputSource Option1 = new InputSource(StringLookup.Get(-1128121793)), 
Option2 = new InputSource(StringLookup.Get(-1128121807)), Option3 = new InputSource(StringLookup.Get(-1128121634)), Option4 = new InputSource(StringLookup.Get(-1128121648)), 
Option5 = new InputSource(StringLookup.Get(-1128121664)), Option6 = new InputSource(StringLookup.Get(-1128121616)), Option7 = new InputSource(StringLookup.Get(-1128121632)), 
Option8 = new InputSource(StringLookup.Get(-1128121714)), Option9 = new InputSource(StringLookup.Get(-1128121666)), Option10 = new InputSource(StringLookup.Get(-1128121679)), 
Option11 = new InputSource(StringLookup.Get(-1128121694)), Option12 = new InputSource(StringLookup.Get(-1128127147)), Option13 = new InputSource(StringLookup.Get(-1128127161)), 
Option14 = new InputSource(StringLookup.Get(-1128127113)), Option15 = new InputSource(StringLookup.Get(-1128127129)), Option16 = new InputSource(StringLookup.Get(-1128127212)), 
Option17 = new InputSource(StringLookup.Get(-1128127231)), Option18 = new InputSource(StringLookup.Get(-1128127184)), Option19 = new InputSource(StringLookup.Get(-1128127197));
        /// <summary>
        /// Array covariance passes the caller's own array as PropertyEntry[], with no copy made
        /// before AddEntries.
        /// </summary>
        public InputSource WithEntries(InputEntry[] items)
        {
            PropertyEntry[] entries = items;
            AddEntries(entries);
            return this;
        }
        public InputSource WithPrimary(string value)
        {
            // Wraps the string in a StringSource under the first property name, with no value
            // arguments.
            PropertyEntry[] entries = {new NamedValue(StringLookup.Get(-1128121782), new StringSource(value), Array.Empty<ValueArgument>())};
            AddEntries(entries);
            return this;
        }
        public InputSource WithSecondary(string value)
        {
            // Same shape as WithPrimary but uses the second property name.
            PropertyEntry[] entries = {new NamedValue(StringLookup.Get(-1128121742), new StringSource(value), Array.Empty<ValueArgument>())};
            AddEntries(entries);
            return this;
        }
        public InputSource WithTertiary(string value)
        {
            // Same shape again, under the third property name.
            PropertyEntry[] entries = {new NamedValue(StringLookup.Get(-1128121831), new StringSource(value), Array.Empty<ValueArgument>())};
            AddEntries(entries);
            return this;
        }
        public InputSource Clone()
        {
            // Builds the copy through the constructor that takes an InputSource; call With* on the
            // copy when a shared option must stay as it is.
            InputSource copy = new InputSource(this);
            return copy;
        }
    }
}
