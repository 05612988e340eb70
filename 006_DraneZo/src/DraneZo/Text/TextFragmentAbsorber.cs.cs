/*
 * Searches the text of a page, a whole document or a form for a phrase, a single regex or an array
 * of regexes, and turns each match into a TextFragment made of TextSegments, held in
 * textFragments. Each Visit builds a TextExtractor from the current search options, runs the
 * search, reorders side-by-side two-line matches, and then either takes whole lines (Extract) or
 * cuts sub-line ranges (ExtractMarkup) before stamping replace options onto the fragments.
 * uniqueStreamSets is shared by Contains and FilterFontIfNeed, so a match already recorded for the
 * same stream, operator index and count is skipped until Init or Reset rebuilds it. Split and
 * collection-change handlers keep segment ranges and text positioning operators consistent after
 * edits. RemoveAllText deletes every text-showing operator of a page, or, when a rectangle is set,
 * visits the page and clears each found segment.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;
using DraneZo.Operators;

namespace DraneZo.Text
{
    public sealed class TextFragmentAbsorber : TextAbsorber
    {
        #region Fields

        /// <summary>
        /// Search phrase. The regex constructors set it to the pattern text. When it is empty,
        /// Visit takes whole lines unless a region limits the search, and Text may return page
        /// text.
        /// </summary>
        private string phrase;
        /// <summary>
        /// Result collection. Init, Reset and the TextFragments setter attach
        /// TextFragmentCollectionChanged to each collection they install.
        /// </summary>
        private TextFragmentCollection textFragments;
        /// <summary>
        /// Duplicate filter: stream id, then text operator index, then the match counts already
        /// emitted for that operator.
        /// </summary>
        private Dictionary<int, Dictionary<int, List<int>>> uniqueStreamSets;
        private TextEditOptions editOptions = new TextEditOptions(TextEditOptions.NoCharacterAction.UseStandardFont);
        /// <summary>
        /// The regex Init overloads replace this with a TextSearchOptions built with true when no
        /// options are passed.
        /// </summary>
        private TextSearchOptions searchOptions = new TextSearchOptions(false);
        /// <summary>
        /// Copied onto each fragment after a visit, so changing it afterwards does not affect
        /// fragments that already exist.
        /// </summary>
        private TextReplaceOptions replaceOptions = new TextReplaceOptions(TextReplaceOptions.ReplaceAdjustment.ShiftRestOfLine);
        /// <summary>
        /// True means Text must rebuild its output. Text sets it to false after filling
        /// OutputBuilder, so the next read returns the cached string.
        /// </summary>
        private bool hasTextResult = true;
        /// <summary>
        /// Visit(Page) and Visit(XForm) overwrite this and errors. Visit(Document) adds to them
        /// instead.
        /// </summary>
        private bool hasTextExtractionError;
        private List<TextExtractionError> errors = new List<TextExtractionError>();
        /// <summary>
        /// Single regex. When it is set, Visit(Page) searches in regex mode whatever the search
        /// options say, and SegmentSplittedHandler matches against it.
        /// </summary>
        private Regex regex;
        /// <summary>
        /// When set, Visit(Page) runs one search per regex and files the results in stringregex
        /// rather than leaving them in textFragments.
        /// </summary>
        private Regex[] regexArray;
        /// <summary>
        /// Created on the first Visit(Page) with a regex array and null until then.
        /// </summary>
        private Dictionary<Regex, TextFragmentCollection> stringregex;

        #endregion Fields

        #region Public Constructors

        /// <summary>
        /// An empty phrase makes Visit take whole lines instead of sub-line matches.
        /// </summary>
        public TextFragmentAbsorber()
        {
            Init(string.Empty, null, null);
        }

        public TextFragmentAbsorber(TextEditOptions textEditOptions)
        {
            Init(string.Empty, null, textEditOptions);
        }

        public TextFragmentAbsorber(string phrase)
        {
            Init(phrase, null, null);
        }

        public TextFragmentAbsorber(Regex regex)
        {
            Init(regex, null, null);
        }

        public TextFragmentAbsorber(string phrase, TextSearchOptions textSearchOptions)
        {
            Init(phrase, textSearchOptions, null);
        }


        public TextFragmentAbsorber(Regex regex, TextSearchOptions textSearchOptions)
        {
            Init(regex, textSearchOptions, null);
        }

        public TextFragmentAbsorber(Regex[] regexes, TextSearchOptions textSearchOptions)
        {
            Init(regexes, textSearchOptions);
        }

        public TextFragmentAbsorber(string phrase, TextSearchOptions textSearchOptions, TextEditOptions textEditOptions)
        {
            Init(phrase, textSearchOptions, textEditOptions);
        }

        public TextFragmentAbsorber(string phrase, TextEditOptions textEditOptions)
        {
            // Passes the searchOptions field, which at this point still holds the default built by
            // the field initializer.
            Init(phrase, searchOptions, textEditOptions);
        }

        public TextFragmentAbsorber(Regex regex, TextEditOptions textEditOptions)
        {
            // The default search options are non-null here, so the regex Init keeps them rather
            // than substituting TextSearchOptions(true).
            Init(regex, searchOptions, textEditOptions);
        }

        private void Init(string phrase, TextSearchOptions textSearchOptions, TextEditOptions textEditOptions)
        {
            // Null options keep the current values, which is why the Phrase setter can pass the
            // current options back in. The regex field is not cleared here.
            this.phrase = phrase;
            if (textSearchOptions != null)
            {
                searchOptions = textSearchOptions;
            }

            if (textEditOptions != null)
            {
                editOptions = textEditOptions;
            }

            // Every Init resets extraction to Raw mode and discards earlier fragments and
            // duplicate records.
            this.ExtractionOptions = new TextExtractionOptions(TextExtractionOptions.TextFormattingMode.Raw);
            textFragments = new TextFragmentCollection();
            textFragments.AddChangedHandler(TextFragmentCollectionChanged);
            uniqueStreamSets = new Dictionary<int, Dictionary<int, List<int>>>();
            hasTextResult = true;
        }

        private void Init(Regex regex, TextSearchOptions textSearchOptions, TextEditOptions textEditOptions)
        {
            // The phrase becomes the pattern text so that the phrase-based paths (ExtractMarkup,
            // an empty Text) apply. A null regex leaves the phrase as it was.
            this.regex = regex;
            if (regex != null)
            {
                phrase = regex.ToString();
            }

            if (textSearchOptions != null)
            {
                searchOptions = textSearchOptions;
            }
            else
            {
                searchOptions = new TextSearchOptions(true);
            }
            if (textEditOptions != null)
            {
                editOptions = textEditOptions;
            }

            this.ExtractionOptions = new TextExtractionOptions(TextExtractionOptions.TextFormattingMode.Raw);
            textFragments = new TextFragmentCollection();
            textFragments.AddChangedHandler(TextFragmentCollectionChanged);
            uniqueStreamSets = new Dictionary<int, Dictionary<int, List<int>>>();
            hasTextResult = true;
        }
        private void Init(Regex[] regexes, TextSearchOptions textSearchOptions)
        {
            // The phrase is not touched here. Visit(Page) returns from the array branch before it
            // reaches the phrase search.
            this.regexArray = regexes;
            if (textSearchOptions != null)
            {
                searchOptions = textSearchOptions;
            }
            else
            {
                searchOptions = new TextSearchOptions(true);
            }
            this.ExtractionOptions = new TextExtractionOptions(TextExtractionOptions.TextFormattingMode.Raw);
            textFragments = new TextFragmentCollection();
            textFragments.AddChangedHandler(TextFragmentCollectionChanged);
            uniqueStreamSets = new Dictionary<int, Dictionary<int, List<int>>>();
            hasTextResult = true;
        }
        #endregion

        #region Extract

        private void Extract(TextExtractor source, QueryState[] foundText)
        {
            // Used when there is no phrase and no region restriction. Each surviving line becomes
            // its own fragment covering the whole line.
            if (foundText == null || foundText.Length == 0)
            {
                return;
            }
            foreach (var ftext in foundText)
            {
                // Drops lines already recorded in uniqueStreamSets for this match count, so
                // visiting the same content twice adds no duplicate lines.
                FilterFontIfNeed(ftext);
                foreach (var line in ftext.Items)
                {
                    // The end index is inclusive. A raw text of "Hello" gives the range 0..4, and
                    // an empty line gives 0..0.
                    var seg = new TextSegment(line, 0, line.GetCharacters().GetRawText().Length > 0 ? line.GetCharacters().GetRawText().Length - 1 : 0, TextEditOptions);
                    var collection = new TextSegmentCollection();
                    collection.Add(seg);

                    // The fragment text is read back from the segment that was just added.
                    var fragment = new TextFragment(source, collection[1].Text, collection);
                    textFragments.Add(fragment);
                }
            }

            hasTextResult = true;
        }

        private void ExtractMarkup(TextExtractor source, QueryState[] foundText)
        {
            if (foundText == null || foundText.Length == 0)
            {
                return;
            }
            foreach (var ftext in foundText)
            {
                // Skips a match whose first line, operator index and count were already turned
                // into a fragment on an earlier pass.
                if (Contains(ftext))
                {
                    continue;
                }
                // Matches that carry Children already know their exact segment ranges.
                if (ftext.Children != null)
                {
                    ExtractMarkupSegment(source, ftext);
                    continue;
                }
                var index = 0;
                var endIndex = 0;
                // The matched text with any trailing markup symbols removed. It is located inside
                // the line text below.
                var str = ftext.TextBuffer.GetText();
                RemoveMarkupSymbols(ref str);
                var hasSuitableStrings = false;
                // Single-line match. An ordinal search starts at ftext.Count. For example, a
                // search text of "abc hello" with str "hello" and Count 0 gives index 4 and
                // endIndex 8.
                if (ftext.Items.Length == 1)
                {
                    index = System.Globalization.CultureInfo.InvariantCulture.CompareInfo.IndexOf(ftext.Items[0].GetCharacters().GetSearchText(), str, ftext.Count, System.Globalization.CompareOptions.Ordinal);
                    endIndex = index + str.Length - 1;
                    if (index == -1)
                    {
                        var trimmedStr = str;
                        var length = trimmedStr.Length;
                        // Retries only when str has a space at either end. The trimmed text is
                        // searched in GetText rather than in GetSearchText. If trimming leaves
                        // nothing, index stays -1 and no fragment is made.
                        if (length > 0 && (trimmedStr[length - 1] == ' ' || trimmedStr[0] == ' '))
                        {
                            trimmedStr = trimmedStr.Trim();
                            length = trimmedStr.Length;
                            if (length > 0)
                            {
                                index = System.Globalization.CultureInfo.InvariantCulture.CompareInfo.IndexOf(ftext.Items[0].GetCharacters().GetText(), trimmedStr, ftext.Count, System.Globalization.CompareOptions.Ordinal);
                                endIndex = index + length - 1;
                            }
                        }
                    }
                }
                else
                {
                    // Multi-line match. Find where a prefix of str ends the first line. If that
                    // fails and a second line matches, the first line is dropped from Items.
                    index = StringIndexOf(str, ftext.Items[0]);
                    if (index < 0)
                    {
                        if (ftext.Items.Length > 1)
                        {
                            index = StringIndexOf(str, ftext.Items[1]);
                            if (index >= 0)
                            {
                                var t = new TextSegment3[ftext.Items.Length - 1];
                                Array.Copy(ftext.Items, 1, t, 0, ftext.Items.Length - 1);
                                ftext.Items = t;
                            }
                        }
                    }

                    // Tests every suffix of str against the start of the last line. The loop keeps
                    // the last hit, which is the longest suffix. For str "hello world" and a last
                    // line "world!", only "world" matches, so endIndex is 4.
                    for (var i = 1; i <= str.Length; i++)
                    {
                        var cs = str.Substring(str.Length - i, i);
                        if (ftext.Items[ftext.Items.Length - 1].GetCharacters().GetText().StartsWith(cs, StringComparison.Ordinal))
                        {
                            endIndex = i - 1;
                            // No start was found but the end was. Start at 0 and set
                            // hasSuitableStrings so the segment loop skips the first line.
                            if (index == -1)
                            {
                                index = 0;
                                hasSuitableStrings = true;
                            }
                        }
                    }
                }

                var collection = new TextSegmentCollection();
                // A match that could not be located (index -1) produces no fragment.
                if (index != -1)
                {
                    foreach (var line in ftext.Items)
                    {
                        if (hasSuitableStrings)
                        {
                            hasSuitableStrings = false;
                            continue;
                        }
                        var start = 0;
                        var end = line.GetCharacters().GetRawText().Length - 1;
                        // The first line starts at the match index, the last line ends at
                        // endIndex, and lines in between are taken whole. A single-line match gets
                        // both bounds.
                        if (line == ftext.Items[0])
                        {
                            start = index;
                        }

                        if (line == ftext.Items[ftext.Items.Length - 1])
                        {
                            end = endIndex;
                        }

                        collection.Add(new TextSegment(line, start, end, editOptions));
                    }

                    // The fragment text comes from the raw buffer text, not the search text used
                    // for locating the match.
                    str = ftext.TextBuffer.GetRawText();
                    RemoveMarkupSymbols(ref str);
                    var fragment = new TextFragment(source, str, collection);
                    textFragments.Add(fragment);
                }
            }

            // Split handlers are attached only after every fragment of this batch exists.
            AddEventHandlerIfNeed();
            hasTextResult = true;
        }

        private void ExtractMarkupSegment(TextExtractor source, QueryState foundText)
        {
            // An empty Children array produces no fragment.
            if (foundText.Children.Length == 0)
            {
                return;
            }
            var collection = new TextSegmentCollection();
            foreach (var segment in foundText.Children)
            {
                // The child length becomes an inclusive end. For example, start 3 with length 4
                // gives 3..6.
                collection.Add(new TextSegment(segment.Owner, segment.Start, segment.Start + segment.Length - 1, editOptions));
            }
            var str = foundText.TextBuffer.GetRawText();
            RemoveMarkupSymbols(ref str);
            textFragments.Add(new TextFragment(source, str, collection));
        }

        private static int StringIndexOf(string str, TextSegment3 line)
        {
            // Tries each prefix of str and keeps the longest one the line text ends with. It
            // returns where that prefix begins in the line. For line "say hel" and str "hello",
            // "hel" matches, so the result is 7 - 3 = 4.
            var index = -1;
            for (var i = 1; i <= str.Length; i++)
            {
                var ss = str.Substring(0, i);
                if (line.GetCharacters().GetText().EndsWith(ss, StringComparison.Ordinal))
                {
                    index = line.GetCharacters().GetText().Length - i;
                }
            }

            // If nothing matched and str starts with whitespace and has more than one character,
            // it retries once with the leading whitespace stripped. Otherwise it returns -1.
            if (index < 0 && str.Length > 1 && char.IsWhiteSpace(str[0]))
            {
                index = StringIndexOf(str.TrimStart(PdfUtility.WhitespaceChars), line);
            }

            return index;
        }

        private static void RemoveMarkupSymbols(ref string str)
        {
            // Acts only when str ends with one of the two markers, and then removes every
            // occurrence of both.
            if (str.EndsWith(StringDecoder2.GetString(1580706482)) || str.EndsWith(StringDecoder2.GetString(1580706464)))
            {
                str = str.Replace(StringDecoder2.GetString(1580706482), string.Empty);
                str = str.Replace(StringDecoder2.GetString(1580706464), string.Empty);
            }
        }

        #endregion Extract

        public TextFragmentCollection TextFragments
        {
            get => textFragments;
            set
            {
                // Moves the change handler from the old collection to the new one. Null is
                // accepted on either side.
                if (textFragments != null)
                {
                    textFragments.RemoveChangedHandler(TextFragmentCollectionChanged);
                }

                textFragments = value;

                if (textFragments != null)
                {
                    textFragments.AddChangedHandler(TextFragmentCollectionChanged);
                }

                hasTextResult = true;
            }
        }

        /// <summary>
        /// Keyed by regex. Each entry holds the fragments found for that regex across every page
        /// visited with the array.
        /// </summary>
        public Dictionary<Regex, TextFragmentCollection> RegexResults 
        { 
            get => stringregex; 
        }

        public string Phrase
        {
            get => phrase;
            // Re-runs Init, which also empties the fragments and the duplicate records.
            set => Init(value, searchOptions, editOptions);
        }

        public TextSearchOptions TextSearchOptions
        {
            get => searchOptions;
            set => searchOptions = value;
        }

        public TextEditOptions TextEditOptions
        {
            get => editOptions;
            set => editOptions = value;
        }

        public TextReplaceOptions TextReplaceOptions
        {
            get => replaceOptions;
            set => replaceOptions = value;
        }

        public bool HasErrors
        {
            get => hasTextExtractionError;
        }
        
        public List<TextExtractionError> Errors
        {
            get => errors;
        }

        public override string Text
        {
            get
            {
                // Returns the cached text only while OutputBuilder is non-empty and no change has
                // set hasTextResult since the last build.
                if (this.OutputBuilder != null && this.OutputBuilder.Length > 0 && !this.hasTextResult)
                {
                    // cache text extraction results if no recent text extraction happened
                    return this.OutputBuilder.ToString();
                }

                bool noFragments = textFragments == null || textFragments.Count == 0;

                bool phraseIsSet = !string.IsNullOrEmpty(phrase);

                // A rectangle counts as set only when it is non-null and differs from the all-zero
                // rectangle.
                bool rectangleIsSet =
                    (searchOptions != null && searchOptions.Rectangle != null
                     && !searchOptions.Rectangle.Equals(new Rectangle(0d, 0d, 0d, 0d, true))
                     );

                bool searchAreasAreSet =
                    (searchOptions != null && searchOptions.GetSearchAreas() != null
                     && searchOptions.GetSearchAreas().Length > 0
                     );


                // Page text is produced only for an unrestricted, phrase-less absorber that found
                // fragments. A phrase, rectangle or search areas give an empty string.
                if (noFragments || phraseIsSet || rectangleIsSet || searchAreasAreSet)
                {
                    return string.Empty;
                }


                if (OutputBuilder == null)
                {
                    OutputBuilder = new StringBuilder();
                }

                // The related-graphics flag is turned on only in MemorySaving formatting mode.
                this.TextSearchOptions.SetRelatedGraphicsFlag(this.ExtractionOptions.FormattingMode == TextExtractionOptions.TextFormattingMode.MemorySaving);
                // Only the page context of the first fragment is extracted, because the loop
                // breaks after one pass.
                foreach (var fragment in textFragments.GetFragments())
                {
                    var textSource = fragment.GetPageContext();
                    this.OutputBuilder.Append(ExtractText(textSource, this.ExtractionOptions.FormattingMode));
                    break;
                }

                hasTextResult = false;
                return this.OutputBuilder.ToString();
            }
        }

        public override void Visit(Page page)
        {
            // Each visit gives the document a fresh object cache and reports a single page to the
            // memory monitor, whereas Visit(Document) reports the page count.
            page.OwnerDocument.ObjectCache = new Dictionary<string, ColorTypes>();
            page.Resources.IgnoreFontErrors = searchOptions.IgnoreResourceFontErrors;
            MemoryMonitor.GetInstance().SetLong(1L);
            if (editOptions != null)
            {
                page.OwnerDocument.SetFontReplaceBehavior(editOptions.FontReplaceBehavior);
            }
            // Searching for text-related graphics requires edit options that try to read
            // underlines from the source, so those are switched on or created.
            if(searchOptions != null && searchOptions.SearchForTextRelatedGraphics)
            {
                if(editOptions != null)
                {
                    editOptions.ToAttemptGetUnderlineFromSource = true;
                }
                else
                {
                    editOptions = new TextEditOptions(TextEditOptions.NoCharacterAction.UseStandardFont) { ToAttemptGetUnderlineFromSource = true };
                }
            }
            if(editOptions != null)
            {
                // The reverse also holds: underline reading or any clipping-path processing turns
                // on the related-graphics search, with the clipping approach passed as the graphic
                // counter. This must finish before the extractor is built from searchOptions.
                if (editOptions.ToAttemptGetUnderlineFromSource || editOptions.ClippingPathsProcessing != ClippingPathsProcessingApproach.NoClippingPathsProcessing)
                {
                    if (searchOptions != null)
                    {
                        searchOptions.SearchForTextRelatedGraphics = true;
                        searchOptions.SetGraphicCounter((int)editOptions.ClippingPathsProcessing);
                    }
                    else
                    {
                        var options = new TextSearchOptions(false) { SearchForTextRelatedGraphics = true };
                        options.SetGraphicCounter((int)editOptions.ClippingPathsProcessing);
                        searchOptions = options;
                    }
                }
            }
                
            
                QueryState[] foundText = null;

            var extractor = new TextExtractor(page, searchOptions);
            hasTextExtractionError = extractor.HasErrors();
            errors = extractor.GetErrors();

            // Regex mode applies if the search options request it or a single regex was given.
            var regex_used = searchOptions != null && searchOptions.IsRegularExpressionUsed;
            regex_used |= this.regex != null;
            // Each regex is searched separately. Its fragments are moved into stringregex, or
            // appended when the same regex already has an entry from an earlier page.
            // textFragments is then replaced by an empty collection, so it ends empty, and the
            // phrase search is skipped.
            if(regexArray != null)
            {
                    if (stringregex == null)
                    {
                        stringregex = new Dictionary<Regex, TextFragmentCollection>();
                    }
                foreach (Regex r in regexArray)
                {
                    foundText = extractor.SearchTextCore(r.ToString(), true, r, ExtractionOptions.FormattingMode);
                    RemovePredefinedMACLigatures(foundText);
                    ExtractMarkup(extractor, foundText);
                    AddTextFragmentsForPhrase();
                    if (stringregex.ContainsKey(r))
                    {
                        stringregex[r].AddRange(textFragments);
                    }else
                    {
                        stringregex.Add(r, textFragments);
                    }
                    textFragments = new TextFragmentCollection();
                }
                return;
            }
            foundText = extractor.SearchTextCore(Phrase, regex_used, this.regex, ExtractionOptions.FormattingMode);
            // For a plain phrase with fewer than three matches, FindPhrase adds further matches,
            // which are appended after the original ones.
            if (foundText != null && foundText.Length < 3 && !regex_used)
            {
                var split = extractor.FindPhrase(Phrase, foundText);
                var lstFoundTexts = new List<QueryState>();
                lstFoundTexts.AddRange(foundText);
                lstFoundTexts.AddRange(split);
                foundText = lstFoundTexts.ToArray();
            }

            RemovePredefinedMACLigatures(foundText);

            // A CJK phrase with no plain matches is searched again, in plain mode, with the output
            // of RemovePunctuation, provided that output is non-empty.
            if (!regex_used && foundText.Length == 0 && ArabicShaper3.IsCjkText(Phrase))
            {
                var fareast = RemovePunctuation(Phrase);
                if (fareast.Length > 0)
                {
                    foundText = extractor.SearchText(fareast, false);
                }
            }

            var fragmentByPhrase = !string.IsNullOrEmpty(phrase);
            if (!fragmentByPhrase && searchOptions != null)
            {
                // Without a phrase, sub-line extraction is still used when a non-empty rectangle
                // different from the crop box or any search area limits the search.
                fragmentByPhrase = (searchOptions.Rectangle != null && !page.GetCropBox().Equals(searchOptions.Rectangle) && !searchOptions.Rectangle.Equals(Rectangle.Empty))
                                   || (searchOptions.GetSearchAreas() != null && searchOptions.GetSearchAreas().Length > 0);
            }

            if (fragmentByPhrase)
            {
                ExtractMarkup(extractor, foundText);
            }
            else
            {
                Extract(extractor, foundText);
            }

            AddTextFragmentsForPhrase();
        }

        private void AddTextFragmentsForPhrase()
        {
            // Reports each fragment's text length to the memory monitor in megabytes. For example,
            // 2,097,152 characters report 2. Each fragment also gets the replace options and a
            // reference to its collection.
            foreach (var f in textFragments.GetFragments())
            {
                var length = f.Text.Length;
                MemoryMonitor.GetInstance().ReportSize(length / 1024m / 1024m);
                f.SetReplaceOptions(TextReplaceOptions);
                f.SetFragmentCollection(textFragments);
            }
        }

        public override void Visit(Document pdf)
        {
            // Searches all pages with one extractor. Errors are accumulated rather than replaced.
            // The regex field, the regex array and the related-graphics option handling are not
            // used here, and only a non-empty phrase selects ExtractMarkup.
            pdf.ObjectCache = new Dictionary<string, ColorTypes>();
            if (editOptions != null)
            {
                pdf.SetFontReplaceBehavior(editOptions.FontReplaceBehavior);
            }
            MemoryMonitor.GetInstance().SetLong(pdf.Pages.Count);

            QueryState[] foundText = null;

            var extractor = new TextExtractor(pdf.Pages, searchOptions);

            hasTextExtractionError |= extractor.HasErrors();
            errors.AddRange(extractor.GetErrors());
            var regex_used = searchOptions != null && searchOptions.IsRegularExpressionUsed;
            foundText = extractor.SearchText(Phrase, regex_used);

            if (foundText != null && foundText.Length < 3 && !regex_used)
            {
                var split = extractor.FindPhrase(Phrase, foundText);
                var lstFoundTexts = new List<QueryState>();
                lstFoundTexts.AddRange(foundText);
                lstFoundTexts.AddRange(split);
                foundText = lstFoundTexts.ToArray();
            }

            RemovePredefinedMACLigatures(foundText);

            if (phrase != null && phrase.Length > 0)
            {
                ExtractMarkup(extractor, foundText);
            }
            else
            {
                Extract(extractor, foundText);
            }

            foreach (var tf in textFragments.GetFragments())
            {
                tf.SetReplaceOptions(TextReplaceOptions);
                var length = tf.Text.Length;
                MemoryMonitor.GetInstance().ReportSize(length / 1024m / 1024m);

                tf.SetFragmentCollection(textFragments);
            }
        }

        /// <summary>
        /// Apply Font for all TextFragments.
        /// </summary>
        /// <param name="font">Font.</param>
        public void ApplyForAllFragments(Font font)
        {
            // With an empty phrase, the edit options are first put into absorbing state, and
            // default options are created if there are none. The font is then set on each
            // fragment's text state.
            if (Phrase == string.Empty)
            {
                if (editOptions == null)
                {
                    editOptions = new TextEditOptions(TextEditOptions.FontReplace.Default);
                }
                editOptions.SetAbsorbingState(true);
            }
            foreach (TextFragment tf in TextFragments.GetFragments())
            {
                tf.TextState.Font = font;
            }
        }

        public void ApplyForAllFragments(float fontSize)
        {
            if (Phrase == string.Empty)
            {
                if (editOptions == null)
                {
                    editOptions = new TextEditOptions(TextEditOptions.FontReplace.Default);
                }
                editOptions.SetAbsorbingState(true);
            }
            foreach (TextFragment tf in TextFragments.GetFragments())
            {
                tf.TextState.FontSize = fontSize;
            }
        }

        public void ApplyForAllFragments(Font font, float fontSize)
        {
            // The font is set before the size, and each step repeats the absorbing-state
            // preparation.
            ApplyForAllFragments(font);
            ApplyForAllFragments(fontSize);
        }


        /// <summary>
        /// Clears the fragments found by previous searches.
        /// </summary>
        public void Reset()
        {
            // Detaching first means the old collection no longer calls the change handler.
            // stringregex and the error list are left as they are.
            if (textFragments != null)
            {
                textFragments.RemoveChangedHandler(TextFragmentCollectionChanged);
            }

            textFragments = new TextFragmentCollection();
            textFragments.AddChangedHandler(TextFragmentCollectionChanged);
            uniqueStreamSets = new Dictionary<int, Dictionary<int, List<int>>>();
            hasTextResult = true;
        }

        /// <summary>
        /// Removes all text in a page.
        /// </summary>
        /// <param name="page">Page</param>
        public void RemoveAllText(Page page)
        {
            // A rectangle that is neither the crop box nor all-zero sends the call to the region
            // overload. Otherwise the fragments are discarded and every selected TextShowOperator
            // is deleted from the page contents.
            if (searchOptions != null && searchOptions.Rectangle != null && !page.GetCropBox().Equals(searchOptions.Rectangle) && !searchOptions.Rectangle.Equals(new Rectangle(0d, 0d, 0d, 0d, true)))
            {
                RemoveAllText(page, searchOptions.Rectangle);
                return;
            }

            if (textFragments.Count > 0)
            {
                Reset();
            }

            var selector = new OperatorSelector(new DraneZo.Operators.TextShowOperator());
            page.Contents.Accept(selector);
            page.Contents.Delete(selector.Selected);
        }

        /// <summary>
        /// Removes all text contained in rectangle.
        /// </summary>
        /// <param name="page">Page.</param>
        /// <param name="rect">Rectangle.</param>
        public void RemoveAllText(Page page, Rectangle rect)
        {
            // Re-searches the page with rect when there are no fragments or the first fragment
            // belongs to another page. The rectangle stays in searchOptions afterwards.
            if (textFragments.Count == 0 ||
                textFragments[1].Page != page)
            {
                if (searchOptions == null)
                {
                    searchOptions = new TextSearchOptions(false);
                }
                searchOptions.Rectangle = rect;
                Visit(page);
            }

            foreach (var tf in textFragments.GetFragments())
            {
                foreach (var ts in tf.Segments.GetSegmentList())
                {
                    // Pending edits are committed before the segment's text is cleared. The edit
                    // options are used for clearing when they exist.
                    ts.CommitPendingEdits();
                    if (editOptions != null)
                    {
                        ts.GetPortion().ClearCurrent(editOptions);
                    }
                    else
                    {
                        ts.GetPortion().ClearCurrent();
                    }
                }
            }

            // Reset runs afterwards so the fragments no longer point at cleared text.
            Reset();
        }

        /// <summary>
        /// Removes all text in a document.
        /// </summary>
        /// <param name="document"></param>
        public void RemoveAllText(Document document)
        {
            // Each page goes through RemoveAllText(Page), so a rectangle set in searchOptions
            // applies to every page.
            foreach (var p in document.Pages)
            {
                RemoveAllText(p);
            }
        }

        public void Visit(XForm xForm)
        {
            // Searches a form's content. Unlike the page and document visits, it sets only the
            // replace options on the fragments and does not attach the collection back-reference
            // or report sizes.
            if (editOptions != null && xForm.OwnerDocument != null)
            {
                xForm.OwnerDocument.SetFontReplaceBehavior(editOptions.FontReplaceBehavior);
            }
            QueryState[] foundText = null;

            var extractor = new TextExtractor(xForm, searchOptions);
            hasTextExtractionError = extractor.HasErrors();
            errors = extractor.GetErrors();
            foundText = extractor.SearchText(Phrase, searchOptions != null && searchOptions.IsRegularExpressionUsed);

            if (phrase != null && phrase.Length > 0)
            {
                ExtractMarkup(extractor, foundText);
            }
            else
            {
                Extract(extractor, foundText);
            }

            foreach (var f in textFragments.GetFragments())
            {
                f.SetReplaceOptions(TextReplaceOptions);
            }
        }

        public override TextExtractionOptions ExtractionOptions
        {
            get => base.ExtractionOptions;
            set => base.ExtractionOptions = value;
        }

        #region Private Instance Methods

        /// <summary>
        /// Handles the split of a line: moves the affected search segments onto the next line.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SegmentSplittedHandler(object sender, FontPairEventArgs e)
        {
            // Raised when clickedLine splits and its tail moves into nextLine. deltaStartCharIndex
            // is the split index minus the length of nextLine, and segments beyond it are moved
            // onto nextLine. The segments are copied into an array because the loop adds to and
            // replaces entries in tf.Segments.
            var segmentOnTop = sender as TextSegment;

            var clickedLine = e.GetFirst();
            var nextLine = e.GetSecond();
            var startIndex = e.GetIndex();

            if (nextLine == null)
            {
                return;
            }

            var hasSuitableFragment = false;
            foreach (var tf in textFragments.GetFragments())
            {
                var segmentsArray = new TextSegment[tf.Segments.Count];
                tf.Segments.CopyItemsTo(segmentsArray, 0);

                foreach (var segment in segmentsArray)
                {
                    // Matches the segment that raised the event, or, if the sender is not a
                    // segment, any segment over clickedLine. Once hasSuitableFragment is set it
                    // stays true for every later segment and fragment. In regex mode, a line that
                    // still matches is left alone.
                    if ((segmentOnTop != null && segment == segmentOnTop) ||
                        (segmentOnTop == null && segment.GetPortion() == clickedLine))
                    {
                        hasSuitableFragment = true;
                        if (searchOptions.IsRegularExpressionUsed)
                        {
                            var regex = this.regex ?? RegexManager.CreateRegex(phrase);

                            if (regex.IsMatch(clickedLine.GetCharacters().GetText()))
                            {
                                continue;
                            }
                        }
                    }

                    if (hasSuitableFragment && segment.GetPortion() != null && segment.GetPortion() == clickedLine)
                    {
                        int endCharIndex; int startCharIndex;
                        int deltaStartCharIndex; var length = nextLine.GetCharacters().GetText().Length;
                        // For example, split index 10 with a nextLine of length 4 gives delta 6.
                        deltaStartCharIndex = startIndex - length;

                        startCharIndex = segment.StartCharIndex;
                        endCharIndex = segment.EndCharIndex;
                        if ((startCharIndex >= deltaStartCharIndex) || (endCharIndex >= deltaStartCharIndex))
                        {
                            if ((startCharIndex < startIndex) && (endCharIndex < startIndex))
                            {
                                // A segment crossing the split, such as 4..7, keeps clickedLine's
                                // raw text and gains a new segment on nextLine, 0..1, which gets
                                // its own split handler.
                                if ((startCharIndex < deltaStartCharIndex) && (endCharIndex >= deltaStartCharIndex))
                                {
                                    segment.SetTextRaw(clickedLine.GetCharacters().GetRawText());
                                    startCharIndex = 0; endCharIndex -= deltaStartCharIndex;

                                    var newSegment = new TextSegment(nextLine, startCharIndex, endCharIndex, editOptions);
                                    newSegment.AddSegmentUpdatedHandler(SegmentSplittedHandler);

                                    tf.Segments.Add(newSegment);
                                }
                                else if ((endCharIndex >= deltaStartCharIndex) || (startCharIndex < deltaStartCharIndex))
                                {
                                    // A segment fully past the split, such as 7..9, is shifted to
                                    // 1..3 and replaces the fragment's first segment on nextLine.
                                    if ((startCharIndex >= deltaStartCharIndex) & (endCharIndex >= deltaStartCharIndex))
                                    {
                                        startCharIndex -= deltaStartCharIndex;
                                        endCharIndex -= deltaStartCharIndex;
                                        // Remove previously added segment

                                        tf.Segments[1].Detach();
                                        tf.Segments.RemoveAtIndex(1);

                                        // Insert new segment into TextSegmentCollection
                                        tf.Segments.InsertAt(1, new TextSegment(nextLine, startCharIndex, endCharIndex, editOptions));

                                        if (!searchOptions.IsRegularExpressionUsed)
                                        {
                                            // Without regex, the handler is re-attached only if
                                            // the same text occurs again later in nextLine. With
                                            // regex, it is re-attached only if nextLine still
                                            // matches.
                                            var trimmed = nextLine.GetCharacters().GetText().Substring(startCharIndex, endCharIndex - startCharIndex + 1);
                                            if (nextLine.GetCharacters().GetText().IndexOf(trimmed, endCharIndex + 1, StringComparison.Ordinal) >= 0)
                                            {
                                                tf.Segments[1].AddSegmentUpdatedHandler(SegmentSplittedHandler);
                                            }
                                        }
                                        else
                                        {
                                            var regex = this.regex ?? RegexManager.CreateRegex(phrase);

                                            if (regex.IsMatch(nextLine.GetCharacters().GetText()))
                                            {
                                                tf.Segments[1].AddSegmentUpdatedHandler(SegmentSplittedHandler);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        private void AddEventHandlerIfNeed()
        {
            // With no phrase and an empty search rectangle, no split handlers are attached.
            if (string.IsNullOrEmpty(Phrase))
            {
                if (searchOptions.Rectangle.IsEmpty)
                {
                    return;
                }
            }

            foreach (var tf in textFragments.GetFragments())
            {
                foreach (var segment in tf.Segments.GetSegmentList())
                {
                    // Segments without a line portion are skipped.
                    if (segment.GetPortion() == null)
                        continue;

                    segment.AddSegmentUpdatedHandler(SegmentSplittedHandler);
                }
            }
        }

        private bool Contains(QueryState underText)
        {
            // Returns true only when the first line's stream id, operator index and match Count
            // were already recorded. Otherwise it records them and returns false. For example, the
            // first sighting of stream 5, operator 12, count 3 returns false and a second returns
            // true.
            var context = underText.Items[0].GetGraphicsState().GetOwner();
            int usi;
            // A form line uses the stream id of the form's content owner. Owners of any other type
            // are never recorded, so their matches are never treated as duplicates.
            if (context is XForm xform)
            {
                usi = xform.ContentOwner.GetStreamId();
            }
            else if (context is PageContent2 pageContent)
            {
                usi = pageContent.GetStreamId();
            }
            else
            {
                return false;
            }
            var s1Cut = underText.Items[0].TextOperator.GetIndex();
            var emptyDict = new Dictionary<int, List<int>>();
            if (!uniqueStreamSets.ContainsKey(usi))
            {
                emptyDict.Add(s1Cut, new List<int>() { underText.Count });
                uniqueStreamSets.Add(usi, emptyDict);
                return false;
            }

            var d = uniqueStreamSets[usi];
            if (!d.ContainsKey(s1Cut))
            {
                d.Add(s1Cut, new List<int>() { underText.Count });
                return false;
            }

            var l = d[s1Cut];
            if (!l.Contains(underText.Count))
            {
                l.Add(underText.Count);
                return false;
            }

            return true;
        }

        private void FilterFontIfNeed(QueryState foundText)
        {
            // Per-line form of Contains. It keeps only lines not yet recorded for this Count,
            // records each one it keeps, and keeps lines from other owner types unconditionally.
            var goodLines = new List<TextSegment3>();
            foreach (var line in foundText.Items)
            {
                var contextOp = line.GetGraphicsState().GetOwner();
                int usi;
                if (contextOp is XForm xform)
                {
                    usi = xform.ContentOwner.GetStreamId();
                }
                else if (contextOp is PageContent2 pageContent)
                {
                    usi = pageContent.GetStreamId();
                }
                else
                {
                    goodLines.Add(line);
                    continue;
                }
                var s1Cut = line.TextOperator.GetIndex();
                var emptyDict = new Dictionary<int, List<int>>();
                if (!uniqueStreamSets.ContainsKey(usi))
                {
                    emptyDict.Add(s1Cut, new List<int>() { foundText.Count });
                    uniqueStreamSets.Add(usi, emptyDict);
                    goodLines.Add(line);
                    continue;
                }

                var d = uniqueStreamSets[usi];
                if (!d.ContainsKey(s1Cut))
                {
                    d.Add(s1Cut, new List<int>() { foundText.Count });
                    goodLines.Add(line);
                    continue;
                }

                var l = d[s1Cut];
                if (!l.Contains(foundText.Count))
                {
                    l.Add(foundText.Count);
                    goodLines.Add(line);
                }
            }

            // If every line was dropped, or the first line was, Count is reset to 0 before Items
            // is replaced with the kept lines.
            if (goodLines.Count == 0 || foundText.Items[0] != goodLines[0])
            {
                foundText.Count = 0;
            }
            foundText.Items = goodLines.ToArray();
        }

        private string RemovePunctuation(string s)
        {
            // Runs ArabicShaper.ShapeText into a buffer of the same size, so the result always has
            // the input's length.
            var n = s.Length;
            var cs_in = s.ToCharArray(0, n);
            var nn = new char[n];
            ArabicShaper.ShapeText(cs_in, 0, n, nn, 0, 0, 0);
            var s_out = new string(nn, 0, n);
            return s_out;
        }

        private void RemovePredefinedMACLigatures(QueryState[] texts)
        {
            foreach (var line in texts)
            {
                FixMacLigaturesIfNeeded(line);
            }
        }

        /// <summary>
        /// Applies only to two-line matches without Children and with Count 0, whose lines sit on
        /// roughly the same baseline and where the first item lies to the right of the second.
        /// </summary>
        private void FixMacLigaturesIfNeeded(QueryState foundText)
        {
            if (foundText.Children != null)
                return;

            if (foundText.Items.Length != 2)
                return;

            if (foundText.Count != 0)
                return;

            // The vertical tolerance is 0.8 times the smaller line height. For example, heights 10
            // and 12 allow a difference of 8.
            var height = Math.Min(foundText.Items[0].GetLineHeight(), foundText.Items[1].GetLineHeight()) * 0.8;

            if (Math.Abs(foundText.Items[0].GetOffsetY(0) - foundText.Items[1].GetOffsetY(0)) > height)
                return;

            if (foundText.Items[0].GetOffsetX(0) <= foundText.Items[1].GetOffsetX(0))
                return;

            // If either line's text yields a TextTransformer, the order is left unchanged.
            if (TextTransformer.Create(foundText.Items[0].GetCharacters().GetText()) != null ||
                TextTransformer.Create(foundText.Items[1].GetCharacters().GetText()) != null)
                return;

            // After the swap, the left line comes first and the buffer text is rebuilt as left
            // text followed by right text.
            TextSegment3 temp = foundText.Items[1];
            foundText.Items[1] = foundText.Items[0];
            foundText.Items[0] = temp;
            StringBuilder sb = new StringBuilder(foundText.Items[0].GetCharacters().GetText());
            if (foundText.Items[0].GetCharacters().GetText().Length > 0)
            {
                // A space is inserted only when neither side has one at the joint and the
                // horizontal gap exceeds the tolerance.
                if ((foundText.Items[0].GetCharacters().GetText()[foundText.Items[0].GetCharacters().GetText().Length - 1] != ' ') &&
                foundText.Items[1].GetCharacters().GetText().Length > 0 && foundText.Items[1].GetCharacters().GetText()[0] != ' ')
                {
                    // The tolerance is the smaller scaled width of 150/1000 of each line's font
                    // size. A 12-point font passes 1.8 to ComputeScaledWidth.
                    var tolerance = Math.Min(
                        Math.Abs(foundText.Items[0].ComputeScaledWidth(150d * foundText.Items[0].GetGraphicsState().GetFontSize() / 1000d)),
                        Math.Abs(foundText.Items[1].ComputeScaledWidth(150d * foundText.Items[1].GetGraphicsState().GetFontSize() / 1000d)));
                    // The right edge of the left line, which is its x offset plus its width.
                    var elementTopBound = foundText.Items[0].GetOffsetX(0) + foundText.Items[0].GetWidth(true);
                    if (foundText.Items[1].GetOffsetX(0) - (elementTopBound) > tolerance)
                        sb.Append(' ');
                }
            }
            sb.Append(foundText.Items[1].GetCharacters().GetText());
            foundText.TextBuffer.SetText(sb.ToString());
        }

        #endregion Private Instance Methods

        #region EventHandler

        private static void TextFragmentCollectionChanged(object sender, EventArgs e)
        {
            // Events without fragment event args, or without a fragment, are ignored.
            var eventArgs = e as TextFragmentEventArgs;
            if (eventArgs == null)
            {
                return;
            }

            var textFragment = eventArgs.Fragment();
            if (textFragment == null)
            {
                return;
            }
            // Empty segments are merged first. A fragment left with no segments needs no
            // correction.
            textFragment.MergeEmptySegments();
            if (textFragment.Segments.Count == 0)
            {
                return;
            }
            // Only the line of the fragment's first segment is corrected, and its width is used as
            // the offset.
            var line = textFragment.Segments[1].GetPortion();
            var offset = line.GetWidth();
            UpdateVerticalTextOffset(line, offset);
        }

        private static void UpdateVerticalTextOffset(TextSegment3 line, double offsetToCorrect)
        {
            Operator op;
            var contents = line.OperatorList;
            var opIndex = line.TextOperator.GetIndex();
            var opCollection = contents.Operators;

            var found = false;
            // Looks forward from the line's text operator until the next positioning operator or
            // ET. The correction is needed only if another text-showing operator comes first.
            for (var i = opIndex + 1; i < opCollection.Count; i++)
            {
                op = opCollection[i];
                if (op is MoveTextPosition || op is MoveTextPositionSetLeading || op is SetTextMatrix || op is MoveToNextLine || op is ET)
                {
                    break;
                }

                if (op is TextShowOperator)
                {
                    found = true;
                    break;
                }
            }

            if (found && offsetToCorrect != 0)
            {
                // Converts the width into text space by dividing by both x scales. For example,
                // width 20 with a text matrix scale of 2 and a transform scale of 1 gives 10.
                offsetToCorrect = offsetToCorrect / line.GetGraphicsState().GetTextMatrix().GetScaleX() / line.GetGraphicsState().GetTransformMatrix().GetScaleX();
                var op1 = new MoveTextPosition(offsetToCorrect, 0);
                // The line's operator is wrapped in a forward and a backward move of the same
                // size. Because the insertion moves it one place later, the closing move is placed
                // relative to opIndex + 2.
                contents.InsertOperator(opIndex, op1);

                var op2 = new MoveTextPosition(-offsetToCorrect, 0);
                contents.AddOperatorAfter(opIndex + 2, op2);
            }

            // The line is cleared whether or not a correction was inserted.
            line.ClearCurrent();
        }

        #endregion EventHandler
    }
}
