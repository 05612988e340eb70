using System;
using System.Collections.Generic;
using System.Linq;

using GalnoRas.Editor.Formats.Abstraction;

namespace GalnoRas.Editor.Formats
{
    /// <summary>
    /// Represents Presentation document formats.
    /// 
    /// </summary>
    public class PresentationFormats : DocumentFormatBase
    {
        /// <summary>
        /// Private, so the fields below are the complete set, all tagged Presentation. Values need
        /// not follow declaration order: Ppt is declared first with 2, and Ppt95 second with 1.
        /// Several formats reuse one description entry, so a description does not identify a
        /// format.
        /// </summary>
        private PresentationFormats(int value, string name, string description, string mimeType)
            : base(value, name, description, mimeType, FormatFamilies.Presentation)
        {
        }

        /// <summary>
        /// Represents a PowerPoint (PPT) document.
        /// 
        /// </summary>
        public static readonly PresentationFormats Ppt = new PresentationFormats(2, StringTable.Lookup(2080116522), StringTable.Lookup(2080116572), StringTable.Lookup(2080116608));

        /// <summary>
        /// Represents a PowerPoint 95 (PPT) document.
        /// 
        /// </summary>
        public static readonly PresentationFormats Ppt95 = new PresentationFormats(1, StringTable.Lookup(2080116622), StringTable.Lookup(2080116572), StringTable.Lookup(2080116671));

        /// <summary>
        /// Represents a Pptx document.
        /// 
        /// </summary>
        public static readonly PresentationFormats Pptx = new PresentationFormats(3, StringTable.Lookup(2080116683), StringTable.Lookup(2080116241), StringTable.Lookup(2080116321));

        /// <summary>
        /// Represents a Microsoft PowerPoint 2007+ macro-enabled format Open XML Presentation format.
        /// 
        /// </summary>
        public static readonly PresentationFormats Pptm = new PresentationFormats(4, StringTable.Lookup(2080116332), StringTable.Lookup(2080116409), StringTable.Lookup(2080116478));

        /// <summary>
        /// Represents a Pps format.
        /// 
        /// </summary>
        public static readonly PresentationFormats Pps = new PresentationFormats(5, StringTable.Lookup(2080112901), StringTable.Lookup(2080116572), StringTable.Lookup(2080112952));

        /// <summary>
        /// Represents a Ppsx format.
        /// 
        /// </summary>
        public static readonly PresentationFormats Ppsx = new PresentationFormats(6, StringTable.Lookup(2080112966), StringTable.Lookup(2080113037), StringTable.Lookup(2080113118));

        /// <summary>
        /// Represents a Microsoft PowerPoint High Security (*Enhanced Protection) format.
        /// 
        /// </summary>
        public static readonly PresentationFormats Ppsm = new PresentationFormats(7, StringTable.Lookup(2080113125), StringTable.Lookup(2080112695), StringTable.Lookup(2080112753));

        /// <summary>
        /// Represents a PowerPoint Template (POT) document.
        /// 
        /// </summary>
        public static readonly PresentationFormats Pot = new PresentationFormats(8, StringTable.Lookup(2080112764), StringTable.Lookup(2080116572), StringTable.Lookup(2080112831));

        /// <summary>
        /// Represents a Potx OOXML format.
        /// 
        /// </summary>
        public static readonly PresentationFormats Potx = new PresentationFormats(9, StringTable.Lookup(2080112837), StringTable.Lookup(2080113427), StringTable.Lookup(2080113503));

        /// <summary>
        /// Represents a Potm OOXML format.
        /// 
        /// </summary>
        public static readonly PresentationFormats Potm = new PresentationFormats(10, StringTable.Lookup(2080113514), StringTable.Lookup(2080113591), StringTable.Lookup(2080113648));

        /// <summary>
        /// Represents a Odp format.
        /// 
        /// </summary>
        public static readonly PresentationFormats Odp = new PresentationFormats(11, StringTable.Lookup(2080113663), StringTable.Lookup(2080113185), StringTable.Lookup(2080113243));

        /// <summary>
        /// Represents a Otp format.
        /// 
        /// </summary>
        public static readonly PresentationFormats Otp = new PresentationFormats(12, StringTable.Lookup(2080113249), StringTable.Lookup(2080113296), StringTable.Lookup(2080113363));

        /// <summary>
        /// Gets a collection of all available presentation formats.
        /// 
        /// </summary>
        public static IEnumerable<PresentationFormats> All
        {
            get
            {
                // Delegates on every read of All; nothing is cached in this class.
                return FormatFamilyBase.GetAll<PresentationFormats>();
            }
        }

        /// <summary>
        /// Gets the presentation format by extension name.
        /// 
        /// </summary>
        /// <param name="extension">Format extension.</param><exception cref="T:System.ArgumentNullException"><paramref name="extension" /> must not be <c>null</c>.</exception><exception cref="T:GalnoRas.Editor.UnableDetermineFormatException">Presentation format was not found by specified <paramref name="extension" />.</exception>
        public static PresentationFormats FromExtension(string extension)
        {
            // The extension is passed unchanged; only the cast operator trims a file name down to
            // the part after its last dot.
            return DocumentFormatBase.FromExtension<PresentationFormats>(extension);
        }

        /// <summary>
        /// Explicit, so no string converts to a format without a visible cast. It accepts either a
        /// bare extension such as "pptx" or a file name such as "deck.pptx".
        /// </summary>
        public static explicit operator PresentationFormats(string extension)
        {
            // Guards Split, which would throw NullReferenceException on null, and reports
            // ArgumentNullException instead.
            if (extension == null)
                throw new ArgumentNullException(StringTable.Lookup(2080113369));

            // Split returns at least one element, so Last is always defined: "deck.v2.pptx" gives
            // "pptx", while "deck." yields an empty string that is still looked up.
            return DocumentFormatBase.FromExtension<PresentationFormats>(extension.Split('.').Last());
        }
    }
}
