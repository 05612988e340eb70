/*
 * Entry points for searching word-processing content. Each of the three methods builds a new
 * iterator object, copies its arguments onto it and returns it, without doing any search work
 * itself. A nested replacing callback collects text matches: it records a match only when the
 * match is non-empty, lands in a Run and is not skipped, and it returns Skip for every match.
 */
using System.Collections.Generic;
using ZenbeMex;
using ZenbeMex.Replacing;
using GalnoRas.Watermark.Contents;
using GalnoRas.Watermark.Contents.WordProcessing;
using GalnoRas.Watermark.Search;
using GalnoRas.Watermark.Search.Objects;
using GalnoRas.Watermark.Search.SearchCriteria;
using GalnoRas.Watermark.Search.Watermarks;

internal static partial class WordProcessingSearchHelper
{
    public static IEnumerable<PossibleWatermark> SearchCompositeNode(ContentPart
        s, CompositeNode x, SearchCriteria y, WordProcessingSearchableObjects a)
    {
        CompositeNodeSearchIterator iterator = new CompositeNodeSearchIterator(-2);
        iterator.contentPart = s;
        iterator.node = x;
        iterator.criteria = y;
        iterator.searchableObjects = a;
        return iterator;
    }

    public static IEnumerable<PossibleWatermark> SearchShapeCollection(WordProcessingShapeCollection
        s, WordProcessingHeaderFooter x, SearchCriteria y, WordProcessingSearchableObjects a)
    {
        ShapeCollectionSearchIterator iterator = new ShapeCollectionSearchIterator(-2);
        iterator.shapes = s;
        iterator.headerFooter = x;
        iterator.criteria = y;
        iterator.searchableObjects = a;
        return iterator;
    }

    internal static IEnumerable<PossibleWatermark> SearchNode(
        ContentPart s, Node x, SearchCriteria y, WordProcessingSearchableObjects a)
    {
        NodeSearchIterator iterator = new NodeSearchIterator(-2);
        iterator.contentPart = s;
        iterator.node = x;
        iterator.criteria = y;
        iterator.searchableObjects = a;
        return iterator;
    }

    private sealed partial class TextReplacementCallback : IReplacingCallback
    {
        private readonly ContentPart contentPart;
        private List<WordProcessingTextPossibleWatermark> matches;

        public TextReplacementCallback(ContentPart s)
        {
            contentPart = s;
            // The list is set in the constructor through SetMatches, so GetMatches has a list to
            // add to from the first callback onward.
            this.SetMatches(new List<WordProcessingTextPossibleWatermark>());
        }

        public ReplaceAction Replacing(ReplacingArgs s)
        {
            // All three tests must pass. An empty match adds nothing, a match whose node is not a
            // Run is ignored, and ShouldSkip can veto whatever is left.
            if (s.Match.Length > 0 && s.MatchNode is Run &&
                !this.ShouldSkip(s.MatchNode))
            {
                this.GetMatches().Add(
                    new WordProcessingTextPossibleWatermark(contentPart, s));
            }

            // Skip is returned for every match, whether it was recorded or not.
            return ReplaceAction.Skip;
        }
    }
}
