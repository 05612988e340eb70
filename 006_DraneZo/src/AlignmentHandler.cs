/*
 * Recognises text-anchor style values at the start of an attribute string and turns them into a
 * paragraph alignment. CanParse and Parse both find the marker by testing the string's prefix
 * against the three markers. Parse maps the matched tag to a TextAlignment4 value and stores it in
 * Context as both the current and the default paragraph alignment. It then passes whatever text
 * follows the tag on to SetOriginalParagraphAlignment. GetCollection registers this handler under
 * each tag, so a lookup table can send those keys here.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// Decodes paragraph alignment from text anchor values.
/// </summary>
internal sealed class AlignmentHandler : LocalizedParser
{
    /// <summary>
    /// Represents paragraph alignment markers.
    /// </summary>
    private sealed class Marker
    {
        public const string LeftStyle = "text-anchor: start";
        public const string CenterStyle = "text-anchor: middle";
        public const string RightStyle = "text-anchor: end";

        public static readonly Marker Center = new Marker(CenterStyle);

        public static readonly Marker Right = new Marker(RightStyle);

        public static readonly Marker Left = new Marker(LeftStyle);

        private readonly string _tag;
        private static readonly IList<Marker> _markers;
        /// <summary>
        /// Static readonly fields are initialised in textual order before this body runs, so
        /// Center, Right and Left already exist when they are added; the list order Center, Right,
        /// Left is also the order FindMarker tries them in.
        /// </summary>
        static Marker()
        {
            _markers = new List<Marker>();
            _markers.Add(Center);
            _markers.Add(Right);
            _markers.Add(Left);
        }
        private Marker(string tag)
        {
            _tag = tag;
        }

        public string GetTag()
        {
            return _tag;
        }

        public static IEnumerable<Marker> GetMarkers()
        {
            return _markers;
        }

    }

    public sealed override bool CanParse(string attribute)
    {
        return FindMarker(attribute) != null;
    }

    /// <summary>
    /// Stores the paragraph alignment style in the parser context.
    /// </summary>
    public override ParseResult Parse(string attribute)
    {
        // Parse expects CanParse to have returned true for the same attribute; with no matching
        // prefix, alignment is null and the GetTag call fails.
        Marker alignment = FindMarker(attribute);
        TextAlignment4 result;
        switch (alignment.GetTag())
        {
            case Marker.LeftStyle:
                {
                    result = TextAlignment4.LeftJustified;
                    break;
                }
            case Marker.CenterStyle:
                {
                    result = TextAlignment4.Center;
                    break;
                }
            case Marker.RightStyle:
                {
                    result = TextAlignment4.RightJustified;
                    break;
                }
            default:
                throw new ArgumentException("Default Exception" + alignment);
        }
        Context.SetParagraphAlignment(result);
        Context.SetDefaultParagraphAlignment(result);
        // Example: for "text-anchor: middle; fill: red" the tag's length is cut off, leaving ";
        // fill: red" to go through TrimAfterMarker before it is stored.
        SetOriginalParagraphAlignment(LayoutUtils.TrimAfterMarker(attribute.Substring(alignment.GetTag().Length)));
        return null;
    }

    private static Marker FindMarker(string attribute)
    {
        foreach (Marker alignment in Marker.GetMarkers())
        {
            // Matching is a StartsWith prefix test, so text after the tag does not stop a match.
            if (attribute.StartsWith(alignment.GetTag()))
            {
                return alignment;
            }
        }
        return null;
    }

    internal override void GetCollection(Dictionary<string, LocalizedParser> dictionary)
    {
        foreach (Marker paragraphAlignment in Marker.GetMarkers())
        {
            // Dictionary.Add throws ArgumentException if a tag is already a key, so the dictionary
            // must not yet hold any of these tags.
            dictionary.Add(paragraphAlignment.GetTag(), this);
        }
    }

}
