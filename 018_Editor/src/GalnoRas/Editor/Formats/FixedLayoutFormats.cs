using System;
using System.Collections.Generic;
using System.Linq;

using GalnoRas.Editor.Formats.Abstraction;

namespace GalnoRas.Editor.Formats
{
    /// <summary>
    /// Represents Fixed Layout document formats.
    /// 
    /// </summary>
    public class FixedLayoutFormats : DocumentFormatBase
    {
        /// <summary>
        /// Private, so Pdf is the only fixed-layout format; this constructor tags it FixedLayout.
        /// </summary>
        private FixedLayoutFormats(int value, string name, string description, string mimeType)
            : base(value, name, description, mimeType, FormatFamilies.FixedLayout)
        {
        }

        /// <summary>
        /// Represents Portable Document Format (PDF).
        /// 
        /// </summary>
        public static readonly FixedLayoutFormats Pdf = new FixedLayoutFormats(1, StringTable.Lookup(2080115763), StringTable.Lookup(2080115794), StringTable.Lookup(2080117670));

        /// <summary>
        /// Gets a collection of all available fixed layout formats.
        /// 
        /// </summary>
        public static IEnumerable<FixedLayoutFormats> All
        {
            get
            {
                return FormatFamilyBase.GetAll<FixedLayoutFormats>();
            }
        }

        /// <summary>
        /// Gets the fixed layout format by extension name.
        /// 
        /// </summary>
        /// <param name="extension">Format extension.</param><exception cref="T:System.ArgumentNullException"><paramref name="extension" /> must not be <c>null</c>.</exception><exception cref="T:GalnoRas.Editor.UnableDetermineFormatException">Fixed layout format was not found by specified <paramref name="extension" />.</exception>
        public static FixedLayoutFormats FromExtension(string extension)
        {
            return DocumentFormatBase.FromExtension<FixedLayoutFormats>(extension);
        }

        public static explicit operator FixedLayoutFormats(string extension)
        {
            // Null is rejected first, because Split on null would throw NullReferenceException.
            if (extension == null)
                throw new ArgumentNullException(StringTable.Lookup(2080115812));
            string str = extension.Split('.').LastOrDefault();
            // Unlike the other families, an empty last segment, as from "" or "report.", throws
            // InvalidOperationException here and never reaches the extension lookup.
            if (string.IsNullOrEmpty(str))
                throw new InvalidOperationException(StringTable.Lookup(2080115827));
            // Goes through the public FromExtension, so the family lookup is the same as a direct
            // call.
            return FixedLayoutFormats.FromExtension(str);
        }
    }
}
