/*
 * Maps an SVG element name to a new strategy object that lists the element's presentation
 * attribute names, and reports through elementId the name the element is known by. Matching is
 * exact and case-sensitive, so textPath and altGlyph need that camel case, and TEXT falls through
 * to the default. Every call builds a new instance, so no two callers share a list.
 */
using System;
using Aspose.Cells.Svg.Strategies;

namespace Aspose.Cells.Svg
{
    /// <summary>
    /// Defines the <see cref="SvgPropertyProviderStrategyFactory" />
    /// </summary>
    class SvgPropertyProviderStrategyFactory
    {
        /// <summary>
        /// Get the corresponding propertyProvider base on the given svgElementName and give <paremref name="elementId">elementId</paremref> represent the current node name.
        /// </summary>
        /// <param name="svgElementName">The <see cref="System.String"/></param>
        /// <param name="elementId">The <see cref="string"/></param>
        /// <returns>The <see cref="ISvgPropertyProviderStrategy"/></returns>
        public static ISvgPropertyProviderStrategy GetStrategy(string svgElementName, out string elementId)
        {
            // Null is rejected before elementId is assigned, so no out value is produced.
            if (svgElementName == null)
            {
                throw new ArgumentNullException(nameof(svgElementName));
            }

            // Names that match a case keep elementId equal to the input.
            elementId = svgElementName;
            switch (svgElementName)
            {
                case "circle":
                    return new SvgCirclePropertyProviderStrategy();
                case "ellipse":
                    return new SvgEllipsePropertyProviderStrategy();
                case "rect":
                    return new SvgRectPropertyProviderStrategy();
                // line, polyline and polygon all get the path strategy's list, marker names
                // included.
                case "line":
                    return new SvgLinePropertyProviderStrategy();
                case "polyline":
                    return new SvgPolyLinePropertyProviderStrategy();
                case "polygon":
                    return new SvgPolygonPropertyProviderStrategy();
                case "path":
                    return new SvgPathPropertyProviderStrategy();
                case "text":
                    return new SvgTextPropertyProviderStrategy();
                case "tspan":
                    return new SvgTSpanPropertyProviderStrategy();
                case "tref":
                    return new SvgTRefPropertyProviderStrategy();
                case "textPath":
                    return new SvgTextPathPropertyProviderStrategy();
                case "altGlyph":
                    return new SvgAltGlyphPropertyProviderStrategy();
                case "rawText":
                    return new SvgRawTextPropertyProviderStrategy();
                case "use":
                    return new SvgUsePropertyProviderStrategy();
                case "stop":
                    return new SvgStopPropertyProviderStrategy();
                default:
                    // Unknown names get the basic strategy, with an empty list and the fixed id
                    // default-element.
                    elementId = "default-element";
                    return new SvgBasicPropertyProviderStrategy();
            }
        }
    }
}
