/*
 * Renders diff operations as Markdown: deletions are wrapped in ~~ strikethrough markers,
 * insertions in ** bold markers, and other text is left plain. GenerateOutput converts the
 * operations in order and hands each converted string to the next call as its previous text, which
 * decides whether a non-breaking space goes between them. Nested lists are rendered one inner list
 * at a time, and the file overloads write the same text to disk.
 */
using DraneZo.Text;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;

namespace DraneZo.Comparison
{
    public class MarkdownDiffOutputGenerator : IStringOutputGenerator, IFileOutputGenerator
    {
        /// <summary>
        /// Filled from MathHelper.WordCharacters; no non-breaking space is added after a fragment
        /// ending in one of these characters, or before a fragment starting with one.
        /// </summary>
        readonly List<char> _charsWithoutSpaceBefore;
        readonly string _boldTagOpening;
        readonly string _boldTagClosing;
        readonly string _strikeThroughTagOpening;
        readonly string _strikeThroughTagClosing;
        /// <summary>
        /// Matches a line framed by '|' characters, optionally indented or starting with '+', such
        /// as "| a | b |".
        /// </summary>
        readonly Regex _tablaEntryRegex;
        readonly Regex _mysteriousDollarRegex;


        public MarkdownDiffOutputGenerator()
        {
            _boldTagOpening = "**";
            _boldTagClosing = "**";
            _strikeThroughTagOpening = "~~";
            _strikeThroughTagClosing = "~~";
            _charsWithoutSpaceBefore = new List<char>(MathHelper.WordCharacters);
            _tablaEntryRegex = RegexManager.CreateRegex(@"^\s*\+?\|.+\|\s*$", RegexOptions.Compiled);
            _mysteriousDollarRegex = RegexManager.CreateRegex(@"^\$", RegexOptions.Compiled);
        }

        private string ConvertDiffOperationToMarkdownDiffString(string preveousDiffText, DiffOperation diffOperation)
        {
            string opening, closing;

            switch (diffOperation.Operation)
            {
                case Operation.Delete:
                    opening = _strikeThroughTagOpening;
                    closing = _strikeThroughTagClosing;
                    break;
                case Operation.Insert:
                    opening = _boldTagOpening;
                    closing = _boldTagClosing;
                    break;
                default:
                    opening = string.Empty;
                    closing = string.Empty;
                    break;
            }
            
            var text = diffOperation.Text;

            // Deleted table rows are returned without strikethrough markers and are only passed
            // through the _mysteriousDollarRegex replacement.
            if (diffOperation.Operation == Operation.Delete && _tablaEntryRegex.IsMatch(text))
            {
                return _mysteriousDollarRegex.Replace(text, @"\$");
            }
            
            // Whitespace-only deletions vanish and other whitespace-only text passes through
            // untagged; an empty result still counts as previous text and allows a space before
            // the next fragment.
            if (string.IsNullOrWhiteSpace(text))
            {
                if (diffOperation.Operation == Operation.Delete)
                {
                    return string.Empty;
                }
                else
                {
                    return text;
                }
            }
                
            // Markers are placed inside the surrounding whitespace: an insertion " foo " gets "**"
            // at index 1, giving " **foo ", then at length 7 minus 1, giving " **foo** ".
            var extraWhiteSpacesAtStart = FindWhiteSpacesLengthAtStart(text);
            var extraWhiteSpacesAtEnd = FindWhiteSpacesLengthAtEnd(text);

            var outputString = new System.Text.StringBuilder(text);
            
            if (extraWhiteSpacesAtStart != 0)
            {
                outputString.Insert(extraWhiteSpacesAtStart, opening);
            }
            else
            {
                outputString.Insert(0, opening);
            }

            if (extraWhiteSpacesAtEnd != 0)
            {
                outputString.Insert(outputString.Length - extraWhiteSpacesAtEnd, closing);
            }
            else
            {
                outputString.Append(closing);
            }

            // The first operation has null previous text, so it is never prefixed.
            if (null != preveousDiffText && (preveousDiffText == string.Empty || !_charsWithoutSpaceBefore.Contains(preveousDiffText[preveousDiffText.Length - 1])) && !_charsWithoutSpaceBefore.Contains(outputString[0]))
            {
                outputString.Insert(0, SpecCharacters.NonBreakingSpace);
            }

            return outputString.ToString();
        }

        /// <summary>
        /// preveousText holds the converted string with its markers, not the raw operation text; an
        /// empty list gives an empty string.
        /// </summary>
        public string GenerateOutput(List<DiffOperation> diffrences)
        {
            string preveousText = null;
            var outputStrings = new List<string>();

            for (var i = 0; i < diffrences.Count; ++i)
            {
                var newString = this.ConvertDiffOperationToMarkdownDiffString(preveousText, diffrences[i]);
                preveousText = newString;
                outputStrings.Add(newString);
            }

            switch (outputStrings.Count)
            {
                case 0:
                    return string.Empty;
                case 1:
                    return outputStrings[0];
                default:
                    return string.Join(string.Empty, outputStrings);
            }
        }

        public void GenerateOutput(List<DiffOperation> diffrences, string targetFilePath)
        {
            string output = GenerateOutput(diffrences);
            // File.WriteAllText replaces any existing file at the path.
            File.WriteAllText(targetFilePath, output);
        }

        /// <summary>
        /// Each inner list starts again with no previous text and is followed by two '\n', so
        /// blocks are separated by a blank line and the text also ends with two '\n'.
        /// </summary>
        public string GenerateOutput(List<List<DiffOperation>> diffrences)
        {
            var outputString = new System.Text.StringBuilder();
            foreach (var diff in diffrences)
            {
                outputString.Append(GenerateOutput(diff)).Append('\n').Append('\n');
            }

            return outputString.ToString();
        }
        
        public void GenerateOutput(List<List<DiffOperation>> diffrences, string targetFilePath)
        {
            string output = GenerateOutput(diffrences);
            File.WriteAllText(targetFilePath, output);
        }

        /// <summary>
        /// Counts the leading char.IsWhiteSpace characters up to the first other one; callers pass
        /// only text that contains a non-whitespace character.
        /// </summary>
        private int FindWhiteSpacesLengthAtStart(string text)
        {
            var count = 0;
            foreach (var space in text)
            {
                if (char.IsWhiteSpace(space))
                {
                    ++count;
                    continue;
                }

                break;
            }

            return count;
        }

        private int FindWhiteSpacesLengthAtEnd(string text)
        {
            var count = 0;
            for (var i = text.Length - 1; i >= 0; i--)
            {
                if (char.IsWhiteSpace(text[i]))
                {
                    ++count;
                    continue;
                }

                break;
            }

            return count;
        }
    }
}
