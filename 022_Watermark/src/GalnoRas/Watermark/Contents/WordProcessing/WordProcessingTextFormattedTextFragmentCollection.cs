/*
 * Builds the fragments for one text match spread over a sequence of sibling runs, and edits those
 * runs when fragments are removed or inserted. Each fragment's run is first split so it holds
 * exactly the fragment's text, and every fragment of every possible watermark in the owner
 * collection that points at a split run is moved or re-measured. When the last unchanged fragment
 * is removed, its run is kept empty in _oldRun so a later insert into the empty collection has a
 * place in the document.
 */
using System;
using System.Collections.Generic;
using ZenbeMex;
using ZenbeMex.Replacing;
using GalnoRas.Watermark.Internal;
using GalnoRas.Watermark.Search;
using GalnoRas.Watermark.Watermarks;
using GalnoRas.Watermark.Search.Watermarks;
using Font = GalnoRas.Watermark.Watermarks.Font;

namespace GalnoRas.Watermark.Contents.WordProcessing
{
    /// <summary>
    /// Represents a collection of fragments of formatted text in Word processing documents. 
    /// </summary>
    public class WordProcessingTextFormattedTextFragmentCollection : WordProcessingFormattedTextFragmentCollection
    {
        private readonly WordProcessingTextPossibleWatermark _possibleWatermark;
        /// <summary>
        /// Emptied run left behind by removing the last fragment; CheckOldRun replaces it with the
        /// next inserted run and then clears it.
        /// </summary>
        private Run _oldRun;

        internal WordProcessingTextFormattedTextFragmentCollection(ReplacingArgs replacingArgs,
            WordProcessingTextPossibleWatermark possibleWatermark)
            : base(FormattedTextFragmentCollectionType.UnlimitedFragments)
        {
            // initial values
            _possibleWatermark = possibleWatermark;
            // properties
            Node node = replacingArgs.MatchNode;
            int remainingMatchTextLength = replacingArgs.Match.Value.Length;
            // Walks forward from the match node, taking characters from each run until the match
            // length is used up; non-run siblings are skipped without using any of it.
            while (remainingMatchTextLength > 0 && node != null)
            {
                if (node.NodeType == NodeType.Run)
                {
                    // Only the first run starts at the match offset; later runs are taken from
                    // their start.
                    int fragmentStartIndex = ReferenceEquals(replacingArgs.MatchNode, node)
                        ? replacingArgs.MatchOffset
                        : 0;
                    // Number of characters from the start offset to the end of the run. Example:
                    // match "abcdef", first run "xxabcd" at offset 2 gives 4, so length is min(6,
                    // 4) = 4 and 2 characters remain for the next run "efgh", which gets start 0
                    // and length min(2, 4) = 2.
                    int fragmentEndIndex = node.GetText().Length - fragmentStartIndex;
                    int fragmentLength = Math.Min(remainingMatchTextLength,
                        fragmentEndIndex);
                    GetItems().Add(new WordProcessingTextFormattedTextFragment((Run)node,
                        fragmentStartIndex, fragmentLength));
                    remainingMatchTextLength -= fragmentEndIndex;
                }

                node = node.NextSibling;
            }
        }

        internal override void OnItemRemoving(FormattedTextFragment formattedTextFragment)
        {
            var textFragment = (WordProcessingTextFormattedTextFragment)formattedTextFragment;
            if (!textFragment.HasTextChanged())
            {
                // Splitting first makes the run hold only this fragment's text, so removing or
                // emptying it leaves the neighboring text in place.
                SplitFragmentRun(textFragment);
                if (GetFormattedTextFragmentCount() > 1)
                {
                    textFragment.GetRun().Remove();
                }
                else
                {
                    // The run is emptied rather than removed so a node stays in the document for
                    // CheckOldRun to insert the next run after.
                    textFragment.GetRun().Text = string.Empty;
                    _oldRun = textFragment.GetRun();
                }
            }
        }

        internal override FormattedTextFragment AddNewFormattedTextFragment(int index, string text, Font font,
            Color foregroundColor, Color backgroundColor)
        {
            Document document = ((WordProcessingContent)_possibleWatermark.Parent.GetContent()).GetDocument();
            Run newRun = CreateRun(document, text, font, foregroundColor, backgroundColor);
            // A new run goes before the fragment at index, or after the last fragment when index
            // is at or past the end; with no fragments it replaces the saved empty run.
            if (GetItems().Count > 0)
            {
                if (index < GetItems().Count)
                {
                    var textFragment = (WordProcessingTextFormattedTextFragment)GetItems()[index];
                    // The target fragment's run is split first so the new run lands on a fragment
                    // boundary, not inside text that belongs to another run.
                    PrepareFragment(textFragment);
                    textFragment.GetRun().ParentNode.InsertBefore(newRun, textFragment.GetRun());
                }
                else
                {
                    var textFragment =
                        (WordProcessingTextFormattedTextFragment)GetItems()[
                            GetItems().Count - 1];
                    PrepareFragment(textFragment);
                    textFragment.GetRun().ParentNode.InsertAfter(newRun, textFragment.GetRun());
                }
            }
            else
            {
                CheckOldRun(newRun);
            }

            // The returned fragment spans the whole new run, from offset 0 to its full length.
            return new WordProcessingTextFormattedTextFragment(newRun, 0, newRun.Text.Length);
        }

        private void CheckOldRun(Run newRun)
        {
            if (_oldRun != null)
            {
                // Inserts the new run where the removed text was, then drops the empty placeholder
                // and clears the field so it is used only once.
                _oldRun.ParentNode.InsertAfter(newRun, _oldRun);
                _oldRun.Remove();
                _oldRun = null;
            }
            else
            {
                // With no fragments and no saved run there is no node to anchor the new run, so it
                // is not inserted.
                ArgumentChecker.GenerateNullReferenceException();
            }
        }

        private void PrepareFragment(WordProcessingTextFormattedTextFragment formattedTextFragment)
        {
            ValidateFragment(formattedTextFragment);
            SplitFragmentRun(formattedTextFragment);
        }

        /// <summary>
        /// Order matters: the start split moves this fragment onto the tail run at offset 0, so the
        /// end split can then use its length directly. Example: run "xxabcdyy", start 2, length 4
        /// becomes "xx", "abcd", "yy" with the fragment on "abcd".
        /// </summary>
        private void SplitFragmentRun(WordProcessingTextFormattedTextFragment formattedTextFragment)
        {
            SplitFragmentRunByStartIndex(formattedTextFragment);
            SplitFragmentRunByEndIndex(formattedTextFragment);
        }

        private void SplitFragmentRunByStartIndex(WordProcessingTextFormattedTextFragment formattedTextFragment)
        {
            if (formattedTextFragment.GetStartIndex() > 0)
            {
                SplitFragmentRun(formattedTextFragment.GetRun(), formattedTextFragment.GetStartIndex());
            }
        }

        private void SplitFragmentRunByEndIndex(WordProcessingTextFormattedTextFragment formattedTextFragment)
        {
            if (formattedTextFragment.GetLength() < formattedTextFragment.GetRun().Text.Length)
            {
                SplitFragmentRun(formattedTextFragment.GetRun(), formattedTextFragment.GetLength());
            }
        }

        private void SplitFragmentRun(Run run, int splitIndex)
        {
            var newRun = (Run)run.Clone(true);
            // The deep clone keeps the run's formatting; the clone gets the text from splitIndex
            // on and the original keeps the part before it.
            newRun.Text = run.Text.Substring(splitIndex);
            run.Text = run.Text.Substring(0, splitIndex);
            run.ParentNode.InsertAfter(newRun, run);
            foreach (PossibleWatermark possibleWatermark in _possibleWatermark.GetOwnerCollection())
            {
                if (possibleWatermark is WordProcessingTextPossibleWatermark watermark)
                {
                    foreach (WordProcessingTextFormattedTextFragment formattedTextFragment in watermark
                                 .FormattedTextFragments)
                    {
                        if (ReferenceEquals(formattedTextFragment.GetRun(), run))
                        {
                            // Fragments at or past the split point move to the clone with their
                            // offset reduced by splitIndex; earlier ones stay on the shortened
                            // run.
                            if (formattedTextFragment.GetStartIndex() >= splitIndex)
                            {
                                formattedTextFragment.SetRun(newRun);
                                formattedTextFragment.SetStartIndex(formattedTextFragment.GetStartIndex() - splitIndex);
                            }

                            // Re-recorded for each fragment on the split run so the split itself
                            // is not later taken as a text change by HasTextChanged.
                            formattedTextFragment.SetOriginalLength(formattedTextFragment.GetRun().Text.Length);
                        }
                    }
                }
            }
        }

        private int GetFormattedTextFragmentCount()
        {
            // Counts only fragments whose runs are still attached and unchanged; OnItemRemoving
            // uses this to decide between removing the run and keeping it as an empty placeholder.
            int formattedTextFragmentCount = 0;
            foreach (FormattedTextFragment fragment in GetItems())
            {
                if (!((WordProcessingTextFormattedTextFragment)fragment).HasTextChanged())
                {
                    formattedTextFragmentCount++;
                }
            }

            return formattedTextFragmentCount;
        }
    }
}
