using System;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;


namespace DraneZo
{
    /// <remarks>
    /// This structure allows to encapsulate <see cref="SymbolReference2"/> objects as well as <see cref="Regex"/> objects.
    /// </remarks>
    internal struct SearchPattern
    {
        /// <summary>
        /// Holds either a Regex or a SymbolReference2. A null symbol is replaced by a decoded
        /// fallback string, so source is not null after that constructor.
        /// </summary>
        private readonly object source;

        private readonly GrowableList<StringFormatContext.vug> groups;

        internal SearchPattern(Regex regex, GrowableList<StringFormatContext.vug> groups)
        {
            this.source = regex;
            this.groups = groups;
        }

        internal SearchPattern(SymbolReference2 symbol)
        {
            this = default;
            this.source = symbol ?? (object) StringDecoder2.GetString(1579550860);
        }

        /// <summary>
        /// Despite its name, this returns true when a SymbolReference2 is held, and not when a
        /// Regex is held.
        /// </summary>
        internal bool IsRegex()
        {
            return source != null && source is SymbolReference2;
        }

        /// <summary>
        /// Gets the <see cref="SymbolReference2"/> object, if exists, or null if the held object is not of a <see cref="SymbolReference2"/> type.
        /// </summary>
        internal SymbolReference2 GetSource()
        {
            return source as SymbolReference2;
        }

        /// <summary>
        /// Gets the <see cref="Regex"/> object, if exists, or null if the held object is not of a <see cref="Regex"/> type.
        /// </summary>
        internal Regex GetRegex()
        {
            return source as Regex;
        }

        /// <summary>
        /// Group 0, the whole match, is counted in addition to the stored groups. Patterns built
        /// from a symbol have null groups, so this call throws for them.
        /// </summary>
        internal int GetGroupCount()
        {
            return groups.Count + 1;
        }

        public string GetCaptureName(int groupNumber)
        {
            // Group numbers start at 1 for stored groups. The unsigned cast rejects 0 and negative
            // numbers with a single comparison.
            int index = groupNumber - 1;
            if ((uint)index < (uint)groups.Count)
            {
                return groups[index].fwci();
            }

            return null;
        }
    }
}
