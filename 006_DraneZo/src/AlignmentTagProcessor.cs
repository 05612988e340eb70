/*
 * Handles alignment tags in marked-up text. A static table maps three tag names to center, left or
 * right justification, and __n4deed728285d7e8fddd012cd registers this processor under each of
 * those names. BeginElement works on the state from GetDepthTracker: it applies the tag's
 * alignment, pushes and applies a scale, and raises the context level. EndElement lowers the
 * context level again, restores the last justification and pops the scale. Begin and End calls
 * must pair up for the context level and the scale stack to stay in step.
 */
using System;
using System.Collections.Generic;

internal sealed class AlignmentTagProcessor: ResourceScope4
{
    /// <summary>
    /// Keys are tag names, matched as prefixes of the element text; each value is the alignment
    /// that name selects.
    /// </summary>
    private static readonly Dictionary<string, TextAlignment4> alignmentTags;

    static AlignmentTagProcessor()
    {
        alignmentTags = new Dictionary<string, TextAlignment4>();
        alignmentTags.Add(StringDecoder2.GetString(1580718322), TextAlignment4.Center);
        alignmentTags.Add(StringDecoder2.GetString(1579455544), TextAlignment4.LeftJustified);
        alignmentTags.Add(StringDecoder2.GetString(1579455688), TextAlignment4.RightJustified);
    }

    /// <summary>
    /// Holds one scale per open tag; EndElement pops the value that its matching BeginElement
    /// pushed.
    /// </summary>
    private Stack<float> scaleStack = new Stack<float>();

    internal AlignmentTagProcessor( ITextProcessor stateProvider, AttributeNamespace textState, List<string> done, List<string> fonts )
        : base( stateProvider, textState, done, fonts )
    {
    }

    internal override string BeginElement(string  text, string options)
    {
        var data = FindTag(text);

        if (!GetDepthTracker().get_Page().ghnu()
            && !GetDepthTracker().get_Page().ghns())
        {
            GetDepthTracker().__n4278ca632b180edcaadeb630(true);
        }

        var idxParagragh = GetDepthTracker().get_Rotation();
        // A rotation equal to Single.MinValue gives a scale of 8; any other rotation gives 10.
        var left = idxParagragh.Equals(Single.MinValue) ? 0 : 2;

        scaleStack.Push(8f + left);
        GetDepthTracker().SetScale(scaleStack.Peek());
        GetDepthTracker().get_Page().ghnv(false);
        GetDepthTracker().__ned7bd5f068971141bff5840f(data.GetAlignment());
        GetDepthTracker().SetJustification(data.GetAlignment());

        var bst = GetDepthTracker();
        // Depth goes up by one for each open tag, and EndElement takes it back down by one.
        var paragraphIndent = bst.get_ContextLevel();
        bst.set_ContextLevel(paragraphIndent+1);

        return LayoutUtils.TrimAfterMarker( options );
    }

    internal override string EndElement(string  text)
    {
        if (!GetDepthTracker().get_Page().ghnu()
            && !GetDepthTracker().get_Page().ghns())
        {
            GetDepthTracker().__n4278ca632b180edcaadeb630(true);
        }

        // The justification comes from get_LastJustification rather than from a tag, so EndElement
        // needs no tag text to restore it.
        var alignment = GetDepthTracker().get_LastJustification();

        GetDepthTracker().SetJustification(alignment);

        var bst = GetDepthTracker();
        var paragraphIndent = bst.get_ContextLevel();
        bst.set_ContextLevel(paragraphIndent-1);

        GetDepthTracker().get_Rotation();

        // The guard leaves the scale unchanged when EndElement arrives without a pending
        // BeginElement.
        if (scaleStack.Count > 0)
        {
            GetDepthTracker().SetScale(scaleStack.Pop());
        }

        return LayoutUtils.TrimAfterMarker( text );
    }

    internal override void __n4deed728285d7e8fddd012cd(Dictionary<string, ResourceScope4> gfwtTable)
    {
        // Dictionary.Add throws if gfwtTable already holds one of these names.
        foreach (var key in alignmentTags.Keys)
        {
            // Register commands
            gfwtTable.Add(key, this);
        }
    }

    private static AlignmentTag FindTag(string text)
    {
        // Returns the first entry, in the dictionary's enumeration order, whose name begins the
        // text, or null if no name does.
        foreach (var keyValuePair in alignmentTags)
        {
            if (text.StartsWith(keyValuePair.Key))
            {
                return new AlignmentTag(keyValuePair.Key, keyValuePair.Value);
            }
        }

        return null;
    }

    private sealed class AlignmentTag
    {
        private string name;

        private TextAlignment4 alignment;

        internal AlignmentTag(string text, TextAlignment4 halign)
        {
            SetName(text);
            SetAlignment(halign);
        }

        internal string GetName()
        {
            var self = this;

            return self.name;
        }

        internal void SetName(string value)
        {
            name = value;
        }

        internal TextAlignment4 GetAlignment()
        {
            var self = this;

            return self.alignment;
        }

        internal void SetAlignment(TextAlignment4 value)
        {
            alignment = value;
        }
    }
}
