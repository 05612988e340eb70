/*
 * Evaluates a named enhanced-geometry constant, such as pi, left or logwidth, to a float. Most
 * values are read from the parent geometry's Viewbox. The name is mapped once in the constructor
 * through IdentifierFromString, and Evaluate switches on the stored identifier on each call.
 */
using System;
using System.Drawing;

namespace Aspose.Cells.Ods.DataInfo
{
    internal class ODSPathNamedParameter : ODSEnhancedPathParameter
    {
        private ODSIdentifier _Identifer;

        internal ODSPathNamedParameter(ODSEnhancedPathGeometry parent, ODSIdentifier identifer)
            : base(parent)
        {
            _Identifer = identifer;
        }

        internal ODSPathNamedParameter(ODSEnhancedPathGeometry parent, string identifer)
            : this(parent, IdentifierFromString(identifer))
        {
        }

        /// <summary>
        /// Identifiers with no case here (Xstretch, Ystretch, HasStroke, HasFill and Unknown)
        /// evaluate to 0.
        /// </summary>
        internal override float Evaluate()
        {
            RectangleF viewbox = this.Parent.Viewbox;
            switch (_Identifer)
            {
                case ODSIdentifier.Pi:
                    return (float)Math.PI;
                case ODSIdentifier.Left:
                    return viewbox.Left;
                case ODSIdentifier.Top:
                    return viewbox.Top;
                case ODSIdentifier.Right:
                    return viewbox.Right;
                case ODSIdentifier.Bottom:
                    return viewbox.Bottom;
                case ODSIdentifier.Width:
                    return viewbox.Width;
                case ODSIdentifier.Height:
                    return viewbox.Height;
                // With an empty viewbox, the parent's Width is returned unchanged. Otherwise the
                // viewbox width is converted from points to hundredths of a millimetre. Example:
                // 72 becomes 25.3999 mm after truncation, so 2539.99 is returned.
                case ODSIdentifier.Logwidth:
                    return (viewbox == RectangleF.Empty ? Parent.Width : ToMillimeter(viewbox.Width) * 100);
                case ODSIdentifier.Logheight:
                    return (viewbox == RectangleF.Empty ? Parent.Height : ToMillimeter(viewbox.Height) * 100);
            }

            return 0f;
        }

        /// <summary>
        /// Truncates rather than rounds to four decimal places, so 25.39995 becomes 25.3999.
        /// </summary>
        private static float ToMillimeter(float value)
        {
            // According to Paint.NET, floating point values lose precision after the ten thousandths decimal on printing.
            return (float)Math.Floor(PtToMM(value) * 10000) / 10000;
        }

        /// <summary>
        /// pt -> mm
        /// </summary>
        static float PtToMM(float px)
        {
            return px * 0.35277715f;
        }

        /// <summary>
        /// Matching is case-insensitive through ToLower. Null, empty or unrecognised names give
        /// Unknown, which Evaluate turns into 0.
        /// </summary>
        internal static ODSIdentifier IdentifierFromString(string text)
        {
            if (string.IsNullOrEmpty(text))
                return ODSIdentifier.Unknown;

            text = text.ToLower();
            switch (text)
            {
                case "pi":
                    return ODSIdentifier.Pi;
                case "left":
                    return ODSIdentifier.Left;
                case "top":
                    return ODSIdentifier.Top;
                case "right":
                    return ODSIdentifier.Right;
                case "bottom":
                    return ODSIdentifier.Bottom;
                case "xstretch":
                    return ODSIdentifier.Xstretch;
                case "ystretch":
                    return ODSIdentifier.Ystretch;
                case "hasstroke":
                    return ODSIdentifier.HasStroke;
                case "hasfill":
                    return ODSIdentifier.HasFill;
                case "width":
                    return ODSIdentifier.Width;
                case "height":
                    return ODSIdentifier.Height;
                case "logwidth":
                    return ODSIdentifier.Logwidth;
                case "logheight":
                    return ODSIdentifier.Logheight;
                default:
                    return ODSIdentifier.Unknown;
            }
        }
    }
}
