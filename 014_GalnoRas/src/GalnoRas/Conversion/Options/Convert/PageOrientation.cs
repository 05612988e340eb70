/*
 * Defines the page orientation choices Default, Landscape and Portrait, each built through the
 * private constructor with a value and a description.
 */
using GalnoRas.Conversion.Contracts;
using System;
using System.Diagnostics;

namespace GalnoRas.Conversion.Options.Convert
{
    /// <summary>
    /// Represents page orientation.
    /// </summary>
    [Serializable]
    public sealed class PageOrientation: Enumeration
    {
        [DebuggerNonUserCode]
        public PageOrientation()
        {
        }

        private PageOrientation(string value, string description) : base(value, description)
        {
        }

        /// <summary>
        /// These fields are static but not readonly, so assigning one replaces the shared instance
        /// for every caller.
        /// </summary>
        public static PageOrientation Default = new PageOrientation("default", "auto");

        public static PageOrientation Landscape = new PageOrientation("landscape", "landscape");

        public static PageOrientation Portrait = new PageOrientation("portrait", "portrait");
    }
}
