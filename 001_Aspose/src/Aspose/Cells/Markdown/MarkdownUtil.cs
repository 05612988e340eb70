/*
 * Static text helpers used by the Markdown reader, plus a stream provider that creates output
 * files beside a given file. Normalize prepares raw text before line parsing, and IsTableRow and
 * ReadUntil classify and split table lines. IsEscaped underlies the IndexOf overloads, which find
 * markers not preceded by an odd number of backslashes. ExtractHtmlParts splits text into plain
 * runs and chunks that start at '<'.
 */
using Aspose.Cells.Drawing;
using Aspose.Cells.HTML;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace Aspose.Cells.Markdown
{
    internal class MarkdownUtil
    {
        #region properties

        private const string EscapeChars = "\\`*_{}[]()#+-.!";
        /// <summary>
        /// Tab stops that Normalize expands to, every 4 columns.
        /// </summary>
        private const int TabWidth = 4;

        // 读取直到指定字符或换行符的连续字符
        public static string ReadUntil(ref int index, string markdown, char stopChar)
        {
            // Collects characters from index until an unescaped stopChar or '\n' and leaves index
            // on the stopping character, so the caller must step over it. For 'a\|b|c' from 0 with
            // '|', it returns 'a\|b' and stops at index 4. A backslash as the very last character
            // is kept as an ordinary character.
            StringBuilder sb = new StringBuilder();
            bool escaped = false;
            while (index < markdown.Length && markdown[index] != '\n')
            {
                char c = markdown[index];
                // 处理转义字符的逻辑
                if (escaped)
                {
                    // 检查特殊字符
                    if (EscapeChars.Contains(c.ToString()))
                    {
                        sb.Append(c); // 这里append的是escapeChar
                    }
                    else
                    {
                        sb.Append("\\");
                        sb.Append(c);
                    }
                    escaped = false;
                    index++;
                    continue;
                }

                // An escaped character never stops reading; the pair is kept as it is, because
                // ParseRichText removes the backslash later.
                if (c == '\\' && index + 1 < markdown.Length && markdown[index + 1] != '\n')
                {
                    sb.Append(c);
                    sb.Append(markdown[index + 1]);
                    index += 2;
                    continue;
                }

                // 遇到目标字符或 "\n" 时停止
                if (c == stopChar || c == '\n')
                {
                    break;
                }

                sb.Append(c);
                index++;
            }

            return sb.ToString();
        }

        // 判断是否是表格行
        public static bool IsTableRow(string line)
        {
            // Counts pipes that are not escaped by a backslash; two or more make a table row. So
            // '|a|' and 'a|b|c' qualify, 'a|b' does not, and any line of prose with two pipes
            // qualifies too.
            bool escaped = false;
            int cnt = 0;
            foreach (var c in line)
            {
                if (escaped)
                {
                    escaped = false;
                    continue;
                }

                if (c == '\\')
                {
                    escaped = true;
                    continue;
                }

                if (c == '|')
                {
                    ++cnt;
                    continue;
                }
            }
            return cnt >= 2;
        }

        // 计算标题级别，类似于 CountLeadingCharacters
        public static int CountLeadingChars(string text, char c)
        {
            // '### x' with '#' gives 3, and an empty string gives 0.
            int count = 0;
            while (count < text.Length && text[count] == c) count++;
            return count;
        }

        // 判断当前位置是否是转义字符
        public static bool IsEscaped(string text, int index)
        {
            // A character is escaped when an odd number of backslashes directly precede it: in
            // 'a\*' the '*' is escaped, but in 'a\\*' it is not.
            int countBackslashes = 0;
            int backwardIndex = index - 1;

            // 统计反斜杠数量
            while (backwardIndex >= 0 && text[backwardIndex] == '\\')
            {
                countBackslashes++;
                backwardIndex--;
            }

            // 如果反斜杠数量为奇数，则当前位置被转义
            return countBackslashes % 2 == 1;
        }

        //Markdown中指定位置并未转义的
        public static int IndexOf(string src, string value, int index)
        {
            // Returns the first unescaped occurrence at or after index, skipping escaped ones, or
            // -1 when none is left. An occurrence at position 0 has nothing before it, so it is
            // returned as is.
            int idx = src.IndexOf(value, index);
            if (idx > 0)
            {
                while (IsEscaped(src, idx))
                {
                    idx = src.IndexOf(value, idx + 1);
                }
            }
            return idx;
        }

        //Markdown中指定位置并未转义的
        public static int IndexOf(string src, char value, int index)
        {
            // The same search for a single character.
            int idx = src.IndexOf(value, index);
            if (idx > 0)
            {
                while (IsEscaped(src, idx))
                {
                    idx = src.IndexOf(value, idx + 1);
                }
            }
            return idx;
        }

        //Markdown中并未转义的
        public static int IndexOf(string src, string value)
        {
            return IndexOf(src, value, 0);
        }

        //Markdown中并未转义的
        public static int IndexOf(string src, char value)
        {
            return IndexOf(src, value, 0);
        }

        public static string Normalize(string text)
        {
            var output = new StringBuilder(text.Length);
            var line = new StringBuilder();
            bool valid = false;

            for (int i = 0; i < text.Length; i++)
            {
                switch (text[i])
                {
                    case '\n':
                        if (valid) output.Append(line);
                        output.Append('\n');
                        line.Length = 0;
                        valid = false;
                        break;
                    // 处理 \r\n 和 \r 换行符
                    case '\r':
                        if (i < text.Length - 1 && text[i + 1] != '\n')
                        {
                            if (valid) output.Append(line);
                            output.Append('\n');
                            line.Length = 0;
                            valid = false;
                        }
                        break;
                    // tab 的处理逻辑
                    case '\t':
                        // Example: after 'ab', a tab adds 2 spaces to reach column 4; a tab at the
                        // start of a line adds 4.
                        int width = (TabWidth - line.Length % TabWidth);
                        for (int k = 0; k < width; k++)
                            line.Append(' ');
                        break;
                    // 忽略某些控制字符（如 \u001A）
                    case '\u001A':
                        break;
                    default:
                        // Only a character other than a space marks the line as non-blank; tabs
                        // never do.
                        if (!valid && text[i] != ' ')
                            valid = true;
                        line.Append(text[i]);
                        break;
                }
            }

            if (valid) output.Append(line);
            output.Append('\n');

            // Add two newlines to end of text
            return output.Append("\n\n").ToString();
        }

        /// <summary>
        /// Splits input into pieces in order. Text before a '&lt;' becomes its own piece, and a
        /// chunk starting at '&lt;' collects characters until the tag stack is empty, after which
        /// text resumes. A '&gt;' with no open chunk is ordinary text. An unfinished chunk and any
        /// remaining text are appended at the end, chunk first. Example: 'a&lt;br/&gt;c' gives 'a',
        /// '&lt;br/&gt;' and 'c'.
        /// </summary>
        internal static List<string> ExtractHtmlParts(string input)
        {
            List<string> htmlParts = new List<string>();
            StringBuilder leftoverBuffer = new StringBuilder(); // 临时保存非HTML标签的字符
            Stack<string> tagStack = new Stack<string>();      // 用于匹配正确标签的子集
            bool isHtmlTag = false;           // 检查当前字符是否在HTML标签中
            bool isTagOpened = false;        // 检查标签是否是闭合不完全的标签
            StringBuilder tagBuffer = new StringBuilder();   // 用于积累HTML标签内容

            for (int i = 0; i < input.Length; i++)
            {
                char c = input[i];

                if (c == '<')
                {
                    isHtmlTag = true;
                    if (isTagOpened)//说明已经打开，那么全部添加肯定不会错，即使存在<>对
                    {
                        tagBuffer.Append(c);
                        //继续
                        continue;
                    }

                    // 遇到'<'，检查是否有剩余未处理的内容，将其添加到htmlParts中
                    if (leftoverBuffer.Length > 0)
                    {
                        htmlParts.Add(leftoverBuffer.ToString());
                        leftoverBuffer.Remove(0, leftoverBuffer.Length);
                    }
                    // 开始处理一个新的标签
                    tagBuffer.Append(c);
                    isTagOpened = true;
                }
                else if (c == '>')
                {
                    isHtmlTag = false;
                    if (!isTagOpened)
                    {
                        leftoverBuffer.Append(c);
                        continue;
                    }
                    // 结束当前标签
                    tagBuffer.Append(c);
                    string tagContent = tagBuffer.ToString();

                    // The checks look at the whole buffer since the chunk's first '<': a leading
                    // '</' pops, and otherwise a buffer not ending in '/>' pushes the name of its
                    // first tag, read up to a space or '>'.
                    if (tagContent.Length > 2 && tagContent[1] == '/')
                    {
                        // 如果是闭合标签，将与之匹配的标签从栈中弹出
                        if (tagStack.Count > 0)
                        {
                            tagStack.Pop();
                        }
                    }
                    // 如果当前标签是一个自结束标签，则不做处理，直接继续
                    else if (tagContent.Length > 1 && tagContent[tagContent.Length - 2] != '/') // 自结束标签{如：<br />} 用不到
                    {
                        // 如果是开始标签，将其压入栈中
                        // 如果只有属性，则会截取开始到空格
                        int endTag = tagContent.IndexOfAny(new char[] { ' ', '>' }, 1);
                        if (endTag > 0)
                        {
                            string t = tagContent.Substring(1, endTag - 1);
                            tagStack.Push(t);
                        }
                    }

                    // 栈为空时，标签闭合完成，保存该部分标签
                    if (tagStack.Count == 0)
                    {
                        // A self-closing tag such as '<br/>' never pushes, so it is emitted as a
                        // chunk of its own.
                        htmlParts.Add(tagBuffer.ToString());
                        tagBuffer.Remove(0, tagBuffer.Length);
                        isTagOpened = false;
                    }
                }
                else // 处理标签外的普通内容
                {
                    // Characters between '<' and '>', and everything after an open chunk's first
                    // tag, stay in that chunk.
                    if (isHtmlTag)
                    {
                        // 添加字符到tagBuffer
                        tagBuffer.Append(c);
                    }
                    else if (isTagOpened) // 如果处于标签闭合期中，将内容添加到当前标签中;这里实际上是解决<div>MD</div>格式
                    {
                        tagBuffer.Append(c);
                    }
                    else
                    {
                        leftoverBuffer.Append(c);
                    }

                }
            }

            // 添加最后残留的内容
            if (tagBuffer.Length > 0)
            {
                htmlParts.Add(tagBuffer.ToString());
            }
            if (leftoverBuffer.Length > 0)
            {
                htmlParts.Add(leftoverBuffer.ToString());
            }

            return htmlParts;
        }

        #endregion
    }

    /// <summary>
    /// Creates output files under the directory of the file path given at construction.
    /// </summary>
    class StreamProviderExportMarkdown : IStreamProvider
    {
        private string mainFileDir;
        internal StreamProviderExportMarkdown(string filePath)
        {
            mainFileDir = System.IO.Path.GetDirectoryName(filePath);
        }

        /// <summary>
        /// 初始化imp备份块的Stream
        /// </summary>
        /// <param name="options"></param>
        public void InitStream(StreamProviderOptions options)
        {
            // options.defaultPath is combined with that directory, and a rooted defaultPath
            // replaces it, as Path.Combine does. The parent folders are created after
            // CellsUtil.CanonicalValidate, and File.Create makes or truncates the file, leaving
            // the open stream in options.stream for the caller.
            string path = System.IO.Path.Combine(mainFileDir, options.defaultPath);
            System.IO.Directory.CreateDirectory(Aspose.Cells.Helper.CellsUtil.CanonicalValidate(System.IO.Path.GetDirectoryName(path)));
            options.stream = System.IO.File.Create(path);
        }

        /// <summary>
        /// 关闭stream块
        /// </summary>
        /// <param name="options"></param>
        public void CloseStream(StreamProviderOptions options)
        {
            // Closing is delegated to the options object that holds the stream.
            options.CloseStream();
        }
    }
}
