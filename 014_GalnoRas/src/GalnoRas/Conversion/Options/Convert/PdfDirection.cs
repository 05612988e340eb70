using GalnoRas.Conversion.Contracts;
using System;
using System.Diagnostics;

namespace GalnoRas.Conversion.Options.Convert
{
    /// <summary>
    /// Represents pdf direction.
    /// </summary>
    /// <seealso cref="GalnoRas.Conversion.Contracts.Enumeration" />
    [Serializable]
    public class PdfDirection : Enumeration
    {
        [DebuggerNonUserCode]
        public PdfDirection()
        {
        }

        private PdfDirection(string value, string description) : base(value, description)
        {
        }

        /// <summary>
        /// Left to right direction.
        /// </summary>
        public static readonly PdfDirection L2R = new PdfDirection("LeftToRight", "L2R");

        /// <summary>
        /// Right to left direction.
        /// </summary>
        public static readonly PdfDirection R2L = new PdfDirection("RightToLeft", "R2L");
    }
}
