using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using DraneZo.Text;

namespace DraneZo.Comparison
{
    /// <summary>
    /// Generates Markdown output from a collection of diff operations.
    /// </summary>
    public class MarkdownDiffOutputGenerator : IStringOutputGenerator, IFileOutputGenerator
    {
        /// <summary>
        /// A set of characters that do not require surrounding spaces when wrapping markdown tags around text.
        /// </summary>
        private readonly List<char> _noSpaceSymbols;

        /// <summary>
        /// Markdown start tag used to wrap inserted text.
        /// </summary>
        private readonly string _insertedSpanStartSign;

        /// <summary>
        /// Markdown end tag used to wrap inserted text.
        /// </summary>
        private readonly string _insertedSpanEndSign;

        /// <summary>
        /// Markdown start tag used to wrap deleted text.
        /// </summary>
        private readonly string _deletedSpanStartSign;

        /// <summary>
        /// Markdown end tag used to wrap deleted text.
        /// </summary>
        private readonly string _deletedSpanEndSign;

        /// <summary>
        /// Regular expression that detects lines representing a table separator row.
        /// </summary>
        private readonly Regex _isTableSeparator;

        /// <summary>
        /// Regular expression that removes ":" characters used inside table separator rows.
        /// </summary>
        private readonly Regex _removeTableSymbols;

        /// <summary>
        /// Initializes a new instance of the <see cref="MarkdownDiffOutputGenerator"/> class.
        /// </summary>
        public MarkdownDiffOutputGenerator()
        {
            _insertedSpanStartSign = "<span style=\"color: seagreen;\">";
            _insertedSpanEndSign = "</span>";
            _deletedSpanStartSign = "<span style=\"color: darkred;\">";
            _deletedSpanEndSign = "</span>";
            _noSpaceSymbols = new List<char>(CharTable.Punctuation);
            // Matches separator rows such as "| :-- | --: |". A row needs at least two dash cells,
            // with optional outer pipes and alignment colons.
            _isTableSeparator = RegexManager.CreateRegex(@"^\s*\|?\s*:*-+:*\s*(\|\s*:*-+:*\s*)+\|?\s*$",
                RegexOptions.Compiled);
            // Replaces only colons with a dash on both sides, so "--:--" becomes "-----". Edge
            // colons, as in ":--", stay.
            _removeTableSymbols = RegexManager.CreateRegex(@"(?<=[-]{1,})[:](?=[-]{1,})", RegexOptions.Compiled);
        }

        /// <summary>
        /// Applies markdown styling to a single diff operation.
        /// </summary>
        private string AddSpecialTags(string preveusDiffrence, DiffOperation diffOperation)
        {
            StringBuilder modifiedText;
            string startSign;
            string endSign;

            switch (diffOperation.Operation)
            {
                case Operation.Delete:
                    startSign = _deletedSpanStartSign;
                    endSign = _deletedSpanEndSign;
                    break;

                case Operation.Insert:
                    startSign = _insertedSpanStartSign;
                    endSign = _insertedSpanEndSign;
                    break;

                default:
                    startSign = string.Empty;
                    endSign = string.Empty;
                    break;
            }

            var diffText = diffOperation.Text;

            // A deleted separator row is returned without span tags; only colons between dashes
            // are replaced.
            if (diffOperation.Operation == Operation.Delete && _isTableSeparator.IsMatch(diffText))
            {
                return _removeTableSymbols.Replace(diffText, "-");
            }

            // Whitespace-only deletes are dropped. Whitespace-only inserts and equal text pass
            // through untagged.
            if (string.IsNullOrWhiteSpace(diffText))
            {
                return diffOperation.Operation == Operation.Delete ? string.Empty : diffText;
            }
            int leadingWhitespaceCount = GetLeadingWhitespaceCount(diffText);
            int trailingWhitespaceCount = GetTrailingWhitespaceCount(diffText);

            modifiedText = new StringBuilder(diffText);

            // Tags go inside the surrounding whitespace, so "  abc " becomes "  <span
            // ...>abc</span> " and the spacing stays outside the colored span. Equal text has
            // empty tags and is left unchanged.
            if (leadingWhitespaceCount != 0)
            {
                modifiedText.Insert(leadingWhitespaceCount, startSign);
            }
            else
            {
                modifiedText.Insert(0, startSign);
            }

            if (trailingWhitespaceCount != 0)
            {
                modifiedText.Insert(modifiedText.Length - (trailingWhitespaceCount), endSign);
            }
            else
            {
                modifiedText.Append(endSign);
            }

            // The first piece (previous is null) gets no space. Later pieces get a leading space
            // when the previous piece is empty or does not end in a no-space symbol, and this
            // piece does not start with one. The first character checked is the tag's '<' or
            // leading whitespace, not the first letter of the text.
            if (preveusDiffrence != null)
            {
                if (preveusDiffrence == string.Empty || !_noSpaceSymbols.Contains(preveusDiffrence[preveusDiffrence.Length - 1]))
                {
                    if (!_noSpaceSymbols.Contains(modifiedText[0]))
                    {
                        modifiedText.Insert(0, " ");
                    }
                }
            }

            return (modifiedText.ToString());
        }

        /// <summary>
        /// Generates markdown formatted text for a list of diff operations.
        /// </summary>
        public string GenerateOutput(List<DiffOperation> diffrences)
        {
            // Null means no piece comes before, which keeps a space from being added ahead of the
            // first operation.
            string diffText = null;
            List<string> diffList = new List<string>();
            for (var i = 0; i < diffrences.Count; i++)
            {
                var markerdText = AddSpecialTags(diffText, diffrences[i]);
                diffText = markerdText;
                diffList.Add(markerdText);
            }

            // An empty list gives an empty string.
            if (diffList.Count == 0)
            {
                return string.Empty;
            }

            if (diffList.Count == 1)
            {
                return diffList[0];
            }

            return string.Join(string.Empty, diffList);
        }

        /// <summary>
        /// Writes markdown formatted diff result into a file.
        /// </summary>
        public void GenerateOutput(List<DiffOperation> diffrences, string targetFilePath)
        {
            string generatedOutput = GenerateOutput(diffrences);
            File.WriteAllText(targetFilePath, generatedOutput);
        }

        /// <summary>
        /// Generates markdown formatted text for grouped diff operations.
        /// </summary>
        public string GenerateOutput(List<List<DiffOperation>> diffrences)
        {
            List<DiffOperation> currentDiffrence = null;
            StringBuilder outputBuilder = new StringBuilder();
            foreach (var diffrence in diffrences)
            {
                currentDiffrence = diffrence;
                // A blank line follows every group, including the last. Spacing restarts for each
                // group because each call begins with no previous piece.
                outputBuilder.Append(GenerateOutput(currentDiffrence)).Append('\n').Append('\n');
            }

            return outputBuilder.ToString();
        }

        /// <summary>
        /// Writes grouped markdown formatted diff results into a file.
        /// </summary>
        public void GenerateOutput(List<List<DiffOperation>> diffrences, string targetFilePath)
        {
            string generatedOutput = GenerateOutput(diffrences);
            File.WriteAllText(targetFilePath, generatedOutput);
        }

        private int GetLeadingWhitespaceCount(string magikText)
        {
            int whiteSpaceCount = 0;
            foreach (var symbol in magikText)
            {
                if (char.IsWhiteSpace(symbol)) { whiteSpaceCount++; }
                else { break; }
            }
            return whiteSpaceCount;
        }
        private int GetTrailingWhitespaceCount(string magikText)
        {
            int whiteSpaceCount = 0;
            for (int i = magikText.Length - 1; i >= 0; i--)
            {
                if (char.IsWhiteSpace(magikText[i])) { whiteSpaceCount++; }
                else { break; }
            }

            return whiteSpaceCount;
        }
    }
}
