/*
 * Rewrites a UTF-8 stream by splitting its text into comment, object and plain-text fragments,
 * then rebuilding it from the comment and object fragments only. Each time an end-marker comment
 * is reached, an index section is written before it. The section lists every object fragment seen
 * since the previous end marker by number and byte offset, then adds a trailer block and a start
 * block that points at the section. Offsets are counted in UTF-8 bytes of the rebuilt output, so
 * Rebuild must append everything through AppendFragment or add its byte count to the running
 * offset by hand.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

internal sealed partial class StreamTextTransformer
{
    internal static void TransformStream(Stream input, Stream output)
    {
        // The whole input is read into memory, and the result is written to the output in a single
        // call.
        string text = CommonHelpers.ReadStreamAsText(input, Encoding.UTF8);
        byte[] bytes = Encoding.UTF8.GetBytes(Transform(text));
        output.Write(bytes, 0, bytes.Length);
    }

    private static string Transform(string text)
    {
        return Rebuild(Split(text));
    }

    /// <summary>
    /// Cuts the text into fragments at CR or LF. A comment or plain text line ends at the first
    /// line break. An object fragment ends only at a line break once its buffer contains the
    /// closing marker, so it can span several lines. A trailing fragment with no line break after
    /// it is flushed once the text ends.
    /// </summary>
    private static List<Fragment> Split(string text)
    {
        List<Fragment> fragments = new List<Fragment>();
        FragmentKind kind = FragmentKind.Text;
        StringBuilder buffer = new StringBuilder();
        for (int i = 0; i < text.Length; i++)
        {
            char ch = text[i];
            // Line-break characters are dropped from comment and text fragments. In an object
            // whose buffer lacks the closing marker, they fall through and are kept in the buffer.
            if (ch == '\r' || ch == '\n')
            {
                if (kind == FragmentKind.Comment)
                {
                    Flush(fragments, buffer, ref kind);
                    continue;
                }
                if (kind == FragmentKind.Text)
                {
                    // Back-to-back CR and LF each flush, so "a\r\nb" yields the text fragments
                    // "a", "" and "b". Empty ones later vanish in Rebuild.
                    Flush(fragments, buffer, ref kind);
                    continue;
                }
                if (kind == FragmentKind.Object && buffer.ToString().Contains(StringDecoder2.GetString(1580249007)))
                {
                    Flush(fragments, buffer, ref kind);
                    continue;
                }
            }
            // A '%' starts a comment only from plain text, so a '%' inside an object stays part of
            // that object.
            if (ch == '%' && kind == FragmentKind.Text)
            {
                kind = FragmentKind.Comment;
            }
            else if (kind == FragmentKind.Text && text.Length >= i + 3 && text.Substring(i, 3) == StringDecoder2.GetString(1580704257))
            {
                kind = FragmentKind.Object;
            }
            buffer.Append(text[i]);
        }
        if (buffer.Length > 0)
        {
            Flush(fragments, buffer, ref kind);
        }
        return fragments;
    }

    private static void Flush(List<Fragment> fragments, StringBuilder buffer, ref FragmentKind kind)
    {
        fragments.Add(new Fragment(buffer.ToString(), kind));
        buffer.Length = 0;
        kind = FragmentKind.Text;
    }

    private static string Rebuild(List<Fragment> fragments)
    {
        StringBuilder result = new StringBuilder();
        int offset = 0;
        List<Fragment> objects = new List<Fragment>();
        // Plain text fragments match neither branch and are not copied to the result.
        for (int i = 0; i < fragments.Count; i++)
        {
            Fragment fragment = fragments[i];
            if (fragment.GetKind() == FragmentKind.Comment)
            {
                if (fragment.IsEndMarker())
                {
                    // The section's start position in the builder is recorded so that its byte
                    // length can be added to offset afterwards. The section is built with direct
                    // appends, which do not advance offset.
                    int sectionStart = result.Length;
                    AppendXref(objects, result);
                    // The size is one more than the highest object number among all earlier
                    // fragments, not only those in this section. With no objects before it, the
                    // size is 1.
                    AppendTrailer(fragments, result, GetMaxObjectNumber(fragments, i) + 1);
                    // At this point offset still holds the byte position where the section begins,
                    // which is the value the start block records.
                    AppendStartXref(result, offset);
                    offset = offset + Encoding.UTF8.GetByteCount(result.ToString(sectionStart, result.Length - sectionStart));
                    AppendFragment(result, fragment, ref offset);
                    // Clearing the list means the next section lists only objects that come after
                    // this end marker.
                    objects.Clear();
                }
                else
                {
                    AppendFragment(result, fragment, ref offset);
                }
            }
            else if (fragment.IsMarked())
            {
                AppendFragment(result, fragment, ref offset);
                // Only object fragments are collected for the next section, and each carries the
                // offset set by AppendFragment just before.
                objects.Add(fragment);
            }
        }
        return result.ToString();
    }

    private static void AppendFragment(StringBuilder result, Fragment fragment, ref int offset)
    {
        // The fragment's offset is the running UTF-8 byte count before its line, which is where
        // the line starts in the output.
        fragment.SetOffset(offset);
        string line = string.Format(StringDecoder2.GetString(1580699451), fragment.ToString(), '\r');
        result.Append(line);
        offset = offset + Encoding.UTF8.GetByteCount(line);
    }

    private static void AppendXref(List<Fragment> objects, StringBuilder result)
    {
        result.Append(StringDecoder2.GetString(1580468544));
        result.Append(StringDecoder2.GetString(1580694430));
        result.Append(StringDecoder2.GetString(1580945439));
        for (int i = 0; i < objects.Count; i++)
        {
            if (objects[i].IsMarked())
            {
                // Each entry gives the object's number, then its recorded offset in a decoded
                // numeric format, a field of five zeros and a resource string.
                result.Append(string.Format(StringDecoder2.GetString(1580945471), objects[i].GetNumber()));
                result.Append(StringDecoder2.GetString(1580694430));
                int objectOffset = objects[i].GetOffset();
                result.Append(string.Format(StringDecoder2.GetString(1580722333), objectOffset.ToString(StringDecoder2.GetString(1580464422)), new string('0', 5), StringResources.StringResource50));
                result.Append(StringDecoder2.GetString(1580694430));
            }
        }
    }

    private static void AppendTrailer(List<Fragment> fragments, StringBuilder result, int size)
    {
        // FindCatalog returns null when no fragment contains both markers, and the prefix is then
        // left empty.
        Fragment catalog = FindCatalog(fragments);
        result.Append(StringDecoder2.GetString(1580248164));
        result.Append('\r');
        result.Append(StringDecoder2.GetString(1580250660));
        // The size parameter is passed in by Rebuild as the highest earlier object number plus
        // one.
        result.Append(StringDecoder2.GetString(1580945459) + size.ToString());
        result.Append(StringDecoder2.GetString(1580945606) + (catalog != null ? catalog.GetPrefix() : string.Empty) + StringDecoder2.GetString(1580232507));
        // A fresh identifier from CreateId is written into every trailer, so two trailers written
        // in one run can differ.
        result.Append(StringDecoder2.GetString(1580945621) + string.Format(StringDecoder2.GetString(1580248081), CreateId()));
        result.Append(StringDecoder2.GetString(1580290562));
        result.Append('\r');
    }

    private static void AppendStartXref(StringBuilder result, int offset)
    {
        result.Append(StringDecoder2.GetString(1580248098));
        result.Append('\r');
        // The offset is written in decimal as the byte position of the section start.
        result.Append(offset.ToString());
        result.Append('\r');
    }

    private static Fragment FindCatalog(List<Fragment> fragments)
    {
        foreach (Fragment fragment in fragments)
        {
            // The first fragment of any kind whose text contains both decoded markers is returned.
            if (!fragment.GetText().Contains(StringDecoder2.GetString(1580725613)))
            {
                continue;
            }
            if (fragment.GetText().Contains(StringDecoder2.GetString(1580205827)))
            {
                return fragment;
            }
        }
        return null;
    }

    private static int GetMaxObjectNumber(List<Fragment> fragments, int end)
    {
        // Only fragments before end are scanned, and only object fragments count. If none exist,
        // the result is 0.
        int max = 0;
        for (int i = 0; i < end; i++)
        {
            if (fragments[i].IsMarked() && fragments[i].GetNumber() > max)
            {
                max = fragments[i].GetNumber();
            }
        }
        return max;
    }

    private static string CreateId()
    {
        // The identifier is derived from the local clock's ticks as a decimal string, encoded in
        // UTF-16, hashed with the default algorithm, and written as hex with the decoded separator
        // removed.
        DateTime now = DateTime.Now;
        long ticks = now.Ticks;
        string text = ticks.ToString();
        byte[] bytes = new UnicodeEncoding().GetBytes(text);
        return BitConverter.ToString(DigestAlgorithms.CreateDefaultHashAlgorithm().ComputeHash(bytes)).Replace(StringDecoder2.GetString(1580698598), string.Empty);
    }

    private sealed class Fragment
    {
        private string text;
        private FragmentKind kind;
        private int offset;
        /// <summary>
        /// int.MinValue marks "not parsed yet", and GetNumber parses lazily once and then caches
        /// the result.
        /// </summary>
        private int number = int.MinValue;

        internal Fragment(string text, FragmentKind kind)
        {
            SetText(text);
            SetKind(kind);
        }

        internal string GetText()
        {
            return text;
        }

        internal void SetText(string value)
        {
            text = value;
        }

        internal FragmentKind GetKind()
        {
            return kind;
        }

        private void SetKind(FragmentKind value)
        {
            kind = value;
        }

        internal int GetOffset()
        {
            return offset;
        }

        internal void SetOffset(int value)
        {
            offset = value;
        }

        internal int GetNumber()
        {
            if (number == int.MinValue)
            {
                number = ParseNumber();
            }
            return number;
        }

        internal bool IsMarked()
        {
            return GetKind() == FragmentKind.Object;
        }

        internal bool IsOpen()
        {
            return GetKind() == FragmentKind.Comment;
        }

        /// <summary>
        /// A fragment is an end marker only if it is a comment and its entire text equals the
        /// decoded marker.
        /// </summary>
        internal bool IsEndMarker()
        {
            if (!IsOpen())
            {
                return false;
            }
            return GetText() == StringDecoder2.GetString(1580248340);
        }

        private int ParseNumber()
        {
            // The number is the text before the first occurrence of the decoded separator, so the
            // text must contain that separator and begin with digits.
            int index = GetText().IndexOf(StringDecoder2.GetString(1580706615));
            return Convert.ToInt32(GetText().Substring(0, index));
        }

        internal string GetPrefix()
        {
            // The prefix is the text before the same three-character marker that Split uses to
            // start an object fragment.
            int index = GetText().IndexOf(StringDecoder2.GetString(1580704257));
            return GetText().Substring(0, index);
        }

        public override string ToString()
        {
            return GetText();
        }
    }
}
