/*
 * Holds one shared table that maps SVG presentation property names to default values as text. The
 * table is built by CreateDefaultProperties when the static field is initialised, then read or
 * replaced through the static DefaultProperties property. Because the table is static and mutable,
 * a change made by any caller is seen by every later reader.
 */
using System.Collections;

namespace Aspose.Cells.Svg.Helpers
{
    class SvgPropertiesHelper
    {
        #region Default Properties
        /// <summary>
        /// Built once, on first use of the class; every caller gets this same instance, so adding
        /// or changing entries through the getter alters the defaults for the whole program.
        /// </summary>
        private static Hashtable defaultProperties = CreateDefaultProperties();

        public static Hashtable DefaultProperties
        {
            get { return SvgPropertiesHelper.defaultProperties; }
            // Replaces the whole shared table with no check; assigning null makes later reads of
            // the getter return null.
            set { SvgPropertiesHelper.defaultProperties = value; }

        }
        ///<summary>
        /// Creates a Hashtable that contains all the default CSS properties and
        /// their values as defined in the specification.
        /// </summary>
        /// <returns>
        /// A Hashtable instance that points to a Hashtable that contains all
        /// default values for CSS property set.
        /// </returns>
        static Hashtable CreateDefaultProperties()
        {
            // Hashtable.Add throws ArgumentException on a duplicate key, so each property name
            // below may appear only once. Keys use the default string comparison, so a lookup for
            // "Fill" does not find "fill".
            Hashtable values = new Hashtable();
            values.Add("alignment-baseline", "auto");
            values.Add("baseline-shift", "baseline");
            values.Add("clip", "auto");
            values.Add("clip-path", "none");
            values.Add("color", "black");
            values.Add("color-interpolation", "sRGB");
            values.Add("color-rendering", "auto");
            values.Add("direction", "ltr");
            values.Add("display", "inline");
            values.Add("dominant-baseline", "auto");
            values.Add("cursor", "auto");
            values.Add("fill", "black");
            values.Add("fill-opacity", "1");
            values.Add("fill-rule", "nonzero");
            values.Add("filter", "none");
            // Values stay as unparsed strings with any units kept, such as "16px" here or "0deg"
            // below; callers must parse them.
            values.Add("font-size", "16px");
            values.Add("font-size-adjust", "none");
            values.Add("font-stretch", "normal");
            values.Add("font-style", "normal");
            values.Add("font-variant", "normal");
            values.Add("font-weight", "normal");
            values.Add("glyph-orientation-horizontal", "0deg");
            values.Add("glyph-orientation-vertical", "auto");
            values.Add("kerning", "auto");
            values.Add("letter-spacing", "normal");
            values.Add("marker", "none");
            values.Add("marker-end", "none");
            values.Add("marker-mid", "none");
            values.Add("marker-start", "none");
            values.Add("mask", "none");
            values.Add("offset", "0");
            values.Add("opacity", "1");
            values.Add("stop-color", "black");
            values.Add("stop-opacity", "1");
            values.Add("stroke", "none");
            values.Add("stroke-dasharray", "none");
            values.Add("stroke-dashoffset", "0");
            values.Add("stroke-linecap", "butt");
            values.Add("stroke-linejoin", "miter");
            values.Add("stroke-miterlimit", "4");
            values.Add("stroke-opacity", "1");
            values.Add("stroke-width", "1");
            values.Add("text-anchor", "start");
            values.Add("text-decoration", "none");
            values.Add("unicode-bidi", "normal");
            values.Add("visibility", "visible");
            values.Add("word-spacing", "normal");
            values.Add("writing-mode", "lr-tb");
            return values;
        }

        #endregion

    }
}
