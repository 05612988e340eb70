/*
 * Renders a list of diff operations as plain text with inline markers: inserted text is wrapped in
 * "[+ ... +]", deleted text in "[- ... -]", and any other text is left bare. GenerateOutput walks
 * the operations in order and passes each call the text produced for the previous operation,
 * because the decision to prepend a backslash depends on how that text ended. The nested-list
 * overload renders each inner list and separates the results with blank lines. The file overloads
 * write the same string to disk.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace DraneZo.Comparison
{
    public class MarkdownDiffOutputGenerator : IStringOutputGenerator, IFileOutputGenerator
    {
        /// <summary>
        /// These characters drive the backslash rule below: a piece that starts with one of them,
        /// or follows text ending in one, gets no backslash.
        /// </summary>
        private readonly List<char> markdownEscapeChars = new List<char>(){ '\\', '`', '*', '_', '{', '}', '[', ']', '(', ')', '#', '+', '-', '.', '!' };

        private readonly string insertOpeningTag;
        private readonly string insertClosingTag;
        private readonly string deleteOpeningTag;
        private readonly string deleteClosingTag;
        private readonly Regex _whitespacesRegex;
        

        public MarkdownDiffOutputGenerator()
        {
            this.insertOpeningTag = "[+";
            this.insertClosingTag = "+]";
            this.deleteOpeningTag = "[-";
            this.deleteClosingTag = "-]";
            
            _whitespacesRegex = DraneZo.Text.RegexManager.GetOrCreate(@"\s+", RegexOptions.Compiled);
        }


        /// <summary>
        /// Transform <see cref="DiffOperation"/> struct to markdown.
        /// </summary>
        private string DiffOperationToMarkdown(string prevMarkdownOutput, DiffOperation operation)
        {
            string openingTag;
            string closingTag;

            switch (operation.Operation)
            {
                case Operation.Insert:
                    openingTag = this.insertOpeningTag;
                    closingTag = this.insertClosingTag;
                    break;
                case Operation.Delete:
                    openingTag = this.deleteOpeningTag;
                    closingTag = this.deleteClosingTag;
                    break;
                default:
                    openingTag = string.Empty;
                    closingTag = string.Empty;
                    break;
            }

            var diffSrc = operation.Text;

            // Deleted text has every whitespace run collapsed to a single space, so "a \n\t b"
            // becomes "a b".
            if (operation.Operation == Operation.Delete && this._whitespacesRegex.IsMatch(diffSrc))
                diffSrc = this._whitespacesRegex.Replace(diffSrc, " ");


            // Whitespace-only pieces get no markers. Deleted ones vanish entirely, while inserted
            // or equal whitespace is kept unchanged. This check also guarantees that sb is
            // non-empty when sb[0] is read below.
            if (string.IsNullOrWhiteSpace(diffSrc))
            {
                if (operation.Operation == Operation.Delete)
                    return string.Empty;
                return diffSrc;
            }

            int leadingWhitespacesCount = LeadingWhitespacesCount(diffSrc);
            int trailingWhitespacesCount = TrailingWhitespacesCount(diffSrc);
            var sb = new StringBuilder(diffSrc);
            // Markers go inside the surrounding whitespace, so an insertion of "  foo " becomes "
            // [+foo+] ". With no leading whitespace, both branches insert at position 0.
            if (leadingWhitespacesCount != 0)
            {
                sb.Insert(leadingWhitespacesCount, openingTag);
            }
            else
            {
                sb.Insert(0, openingTag);
            }

            if (trailingWhitespacesCount != 0)
            {
                // This runs after the opening marker was inserted, so it counts from the new end.
                // The trailing count is unaffected by that earlier insert.
                sb.Insert(sb.Length - trailingWhitespacesCount, closingTag);
            }
            else
            {
                sb.Append(closingTag);
            }

            // This never applies to the first operation, whose previous output is null. For
            // example, equal text "abc" after a previous output of "x" becomes "\abc". A marked
            // piece starting with '[', or any piece following text that ends in '.', gets no
            // backslash.
            if (prevMarkdownOutput != null &&
                (prevMarkdownOutput == string.Empty ||
                 !this.markdownEscapeChars.Contains(prevMarkdownOutput[prevMarkdownOutput.Length - 1])) &&
                !this.markdownEscapeChars.Contains(sb[0]))
            {
                sb.Insert(0, "\\");
            }

            return sb.ToString();
        }

        /// <summary>
        /// Generate "markdown".
        /// </summary>
        public string GenerateOutput(List<DiffOperation> diffrences)
        {
            // Null marks that no operation has been rendered yet.
            string prevMarkdownOutput = null;
            var parts = new List<string>();
            for (int i = 0; i < diffrences.Count; i++)
            {
                var diff = DiffOperationToMarkdown(prevMarkdownOutput, diffrences[i]);
                prevMarkdownOutput = diff;
                parts.Add(diff);
            }

            if (parts.Count == 0)
                return string.Empty;

            if (parts.Count == 1)
                return parts[0];

            // Pieces are joined with no separator, and an empty list yields an empty string.
            return string.Join(string.Empty, parts);
        }

        public void GenerateOutput(List<DiffOperation> diffrences, string targetFilePath)
        {
            var result = GenerateOutput(diffrences);
            // File.WriteAllText creates the target file or overwrites an existing one.
            File.WriteAllText(targetFilePath, result);
        }

        public string GenerateOutput(List<List<DiffOperation>> diffrences)
        {
            var sb = new StringBuilder();
            List<DiffOperation> lastS = default;
            foreach (var s in diffrences)
            {
                lastS = s;
                // Every inner list, including the last, is followed by two newlines. An empty
                // outer list yields an empty string.
                sb.Append(GenerateOutput(lastS)).Append('\n').Append('\n');
            }

            return sb.ToString();
        }

        public void GenerateOutput(List<List<DiffOperation>> diffrences, string targetFilePath)
        {
            var result = GenerateOutput(diffrences);
            File.WriteAllText(targetFilePath, result);
        }

        private int LeadingWhitespacesCount(string str)
        {
            int count = 0;
            foreach (var c in str)
            {
                if (!char.IsWhiteSpace(c))
                    break;
                count++;
            }

            return count;
        }

        private int TrailingWhitespacesCount(string str)
        {
            int count = 0;
            // Scans backward from the last character. An empty string gives 0.
            int i = str.Length - 1;
            while (i >= 0)
            {
                if (!char.IsWhiteSpace(str[i]))
                    break;
                count++;
                i--;
            }

            return count;
        }
    }
}
