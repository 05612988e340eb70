/*
 * Turns a sequence of diff operations into Markdown text. Inserted text is wrapped in ** and
 * deleted text in ==, while equal text is left unmarked. Each operation's formatted output is
 * passed in as the "before" context for the next operation, and that context decides whether a
 * separating space is added. Several sequences can be combined into paragraphs separated by blank
 * lines, and either form can be written to a file.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using DraneZo.Text;

namespace DraneZo.Comparison
{
    /// <summary>
    /// Output in Markdown standard.
    /// </summary>
    public class MarkdownDiffOutputGenerator : IStringOutputGenerator, IFileOutputGenerator
    {
        /** tags to use to show added text */
        private readonly string insStartTag;
        private readonly string insEndTag;
        /** tags to use to show deleted text */
        private readonly string delStartTag;
        private readonly string delEndTag;

        /// <summary>
        /// A fragment is not given a leading space when it starts with one of these characters or
        /// when the previous fragment ended with one.
        /// </summary>
        private readonly List<char> punctuationExceptions;

        private readonly Regex onlyImageRegex;
        private readonly Regex imageMarkReplaceRegex;

        public MarkdownDiffOutputGenerator()
        {
            insStartTag = "**";
            insEndTag = "**";
            delStartTag = "==";
            delEndTag = "==";
            punctuationExceptions = new List<char>(new[] { ',', '\n' });
            onlyImageRegex = RegexManager.CreateRegex(@"<!-- image ~~\[.*?\]\(.*?\)~~ -->", RegexOptions.Compiled);
            // Matches each ~~ that has "/>" somewhere after it on the line. These matches are
            // replaced with a single ~.
            imageMarkReplaceRegex = RegexManager.CreateRegex(@"(?<=.*)~~(?=.*\/>)", RegexOptions.Compiled);
        }

        /// <summary>
        /// Formats a single operation. before is null for the first operation and otherwise holds
        /// the previous operation's formatted output.
        /// </summary>
        private string ColorString(string before, DiffOperation diffOperation)
        {
            var operation = diffOperation.Operation;
            string insTag, delTag;
            switch (operation)
            {
                case Operation.Delete:
                    insTag = delStartTag;
                    delTag = delEndTag;
                    break;

                case Operation.Insert:
                    insTag = insStartTag;
                    delTag = insEndTag;
                    break;

                default:
                    insTag = string.Empty;
                    delTag = string.Empty;
                    break;
            }

            var text = diffOperation.Text;
            // A deleted fragment that matches the image-comment pattern is returned after the ~~
            // replacement, without the == tags.
            if (diffOperation.Operation == Operation.Delete && onlyImageRegex.IsMatch(text))
                return imageMarkReplaceRegex.Replace(text, "~");

            // Whitespace-only fragments get no tags: deleted ones are dropped entirely and all
            // others are kept as they are.
            if (string.IsNullOrWhiteSpace(text))
            {
                if (diffOperation.Operation == Operation.Delete)
                    return string.Empty;
                return text;
            }

            // Tags are placed inside any surrounding whitespace, because Markdown emphasis does
            // not work when the marker is next to a space. For example, "  foo " has 2 leading and
            // 1 trailing whitespace characters and becomes "  **foo** ".
            var insertPointStart = GetInsertPointStart(text);
            var insertPointEnd = GetInsertPointEnd(text);
            var sb = new StringBuilder(text);

            if (insertPointStart != 0)
            {
                sb.Insert(insertPointStart, insTag);
            }
            else
            {
                sb.Insert(0, insTag);
            }

            if (insertPointEnd != 0)
            {
                // The offset is measured from the end of the builder, so the start tag inserted
                // earlier does not shift it.
                sb.Insert(sb.Length - insertPointEnd, delTag);
            }
            else
            {
                sb.Append(delTag);
            }

            // Example: if the previous output is "hello" and this output is "world", the result is
            // " world". If the previous output ends with a comma or newline, no space is added.
            if (before != null)
            {
                if (before == string.Empty || !punctuationExceptions.Contains(before[before.Length - 1]))
                {
                    if (!punctuationExceptions.Contains(sb[0]))
                    {
                        sb.Insert(0, " ");
                    }
                }
            }

            return sb.ToString();
        }

        /// <summary>
        /// Outputs are joined with no separator, because ColorString has already added any spaces
        /// that are needed. An empty list yields an empty string.
        /// </summary>
        public string GenerateOutput(List<DiffOperation> diffrences)
        {
            string before = null;
            var strings = new List<string>();

            for (int i = 0; i < diffrences.Count; i++)
            {
                var stringOut = ColorString(before, diffrences[i]);
                before = stringOut;
                strings.Add(stringOut);
            }

            if (strings.Count == 0)
                return string.Empty;

            if (strings.Count == 1)
                return strings[0];

            return string.Join(string.Empty, strings);
        }

        public void GenerateOutput(List<DiffOperation> diffrences, string targetFilePath)
        {
            var resultString = GenerateOutput(diffrences);
            // File.WriteAllText creates the target file, or overwrites it if it already exists.
            File.WriteAllText(targetFilePath, resultString);
        }

        public string GenerateOutput(List<List<DiffOperation>> diffrences)
        {
            /* Markdown will automatically apply line break to the same paragraph,
             * they must not be in the same paragraph than.
             */
            var stringsBuilder = new StringBuilder();

            foreach (var d in diffrences)
            {
                // Two newlines follow every block, including the last one.
                stringsBuilder.Append(GenerateOutput(d)).Append('\n').Append('\n');
            }

            return stringsBuilder.ToString();
        }

        public void GenerateOutput(List<List<DiffOperation>> diffrences, string targetFilePath)
        {
            var resultString = GenerateOutput(diffrences);
            File.WriteAllText(targetFilePath, resultString);
        }

        /// <summary>
        /// Counts leading whitespace characters. ColorString calls it only after ruling out
        /// whitespace-only text, so the count is always less than the text length.
        /// </summary>
        private int GetInsertPointStart(string text)
        {
            var whiteSpaces = 0;

            foreach (var ch in text)
            {
                if (char.IsWhiteSpace(ch))
                {
                    whiteSpaces++;
                    continue;
                }

                break;
            }

            return whiteSpaces;
        }

        /// <summary>
        /// Counts trailing whitespace characters in the same way, scanning from the last character
        /// backwards.
        /// </summary>
        private int GetInsertPointEnd(string text)
        {
            var whiteSpaces = 0;

            for (var i = text.Length - 1; i >= 0; i--)
            {
                if (char.IsWhiteSpace(text[i]))
                {
                    whiteSpaces++;
                    continue;
                }

                break;
            }

            return whiteSpaces;
        }
    }
}
