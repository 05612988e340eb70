/*
 * MetadataBlock accepts only ExpressionConverter children and reads them by position: the first
 * child, the children after the second, and the formatter lines of the second. GetMetadataLines
 * sorts each trimmed formatter text by whether it starts and/or ends with a colon. Accept
 * dispatches to the visitor's VisitBookmark. ParserBase gives default "absent" answers and holds
 * LineRange, a checked start/end/depth triple.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;

[ComVisible(true)]
[Scope(ElementKind.Block)]
internal sealed partial class MetadataBlock : ExcludingFilterBase
{
    internal override string GetNodeName()
    {
        return StringDecoder2.GetString(1580268223);
    }

    internal static MetadataBlock Create(Exporter exporter)
    {
        MetadataBlock block = new MetadataBlock(exporter);

        return block;
    }

    /// <summary>
    /// Appends the converter and returns that same instance, so callers can keep using it.
    /// </summary>
    public ExpressionConverter Normalize(ExpressionConverter converter)
    {
        AppendChild(converter);

        return converter;
    }

    protected override void ValidateChild(TreeNode18 child)
    {
        // Any child other than an ExpressionConverter makes this throw an unsupported-export
        // exception.
        if (!(child is ExpressionConverter))
        {
            throw ExportException.CreateUnsupported();
        }
    }

    public ExpressionConverter GetFirstChild()
    {
        // First throws InvalidOperationException when the block has no children.
        return (ExpressionConverter)GetChildren().First();
    }

    public IEnumerable<ExpressionConverter> GetTrailingChildren()
    {
        // Children 0 and 1 are skipped; with three children, only the third is returned.
        return GetChildren().Skip(2).Cast<ExpressionConverter>();
    }

    public IEnumerable<string> GetMetadataLines()
    {
        // Reads the second child, so Skip(1).First throws if there are fewer than two children.
        // Text is trimmed first, so surrounding whitespace does not affect the colon checks: ":a:"
        // takes the both-ends branch, ":a" the leading-only one, "a:" the trailing-only one, and
        // anything else yields an empty string.
        foreach (ExpressionFormatter formatter in GetChildren().Skip(1).First().GetChildren().OfType<ExpressionFormatter>())
        {
            string text = formatter.Format().Trim();

            if (StringSlices.StartsWithChar(text, ':'))
            {
                if (!StringSlices.EndsWithChar(text, ':'))
                {
                    yield return StringDecoder2.GetString(1580725851);
                }
                else
                {
                    yield return StringDecoder2.GetString(1580718322);
                }
            }
            else if (StringSlices.EndsWithChar(text, ':'))
            {
                yield return StringDecoder2.GetString(1580719903);
            }
            else
            {
                yield return string.Empty;
            }
        }
    }

    public override void Accept(NodeVisitor7 visitor)
    {
        visitor.VisitBookmark(this);
    }
}

internal class ParserBase
{
    public static int NoPair = 0;
    public static int AmbiguousPair = 1;
    public static int Pair = 2;

    /// <summary>
    /// These defaults mean "nothing here": -1 for level and start index, null children and a zero
    /// count; overrides can supply real values.
    /// </summary>
    public virtual int GetLevel()
    {
        return -1;
    }

    public virtual List<object> GetChildren()
    {
        return null;
    }

    public virtual int GetCount2()
    {
        return 0;
    }

    public virtual int StartIndex(int length)
    {
        return -1;
    }

    internal sealed class LineRange
    {
        private int _start;
        private int _end;
        private int _depth;

        /// <summary>
        /// Negative values or start greater than end throw, while start equal to end is allowed;
        /// for example, (3, 3, 0) is valid and (4, 2, 0) throws.
        /// </summary>
        public LineRange(int start, int end, int depth)
        {
            if ((start < 0) || (end < 0) || (depth < 0))
            {
                throw new Exception();
            }

            if (start > end)
            {
                throw new Exception();
            }

            this._start = start;
            this._end = end;
            this._depth = depth;
        }

        public int GetStart()
        {
            return _start;
        }

        public int GetEnd()
        {
            return _end;
        }

        public int GetDepth()
        {
            return _depth;
        }

        /// <summary>
        /// Only start and end go into the new two-element array; depth is left out.
        /// </summary>
        public int[] ToArray()
        {
            int[] result = new int[2];

            result[0] = _start;

            result[1] = _end;

            return result;
        }

        public int[] FillArray(int[] buffer)
        {
            // The buffer must hold exactly two slots; it is filled in place and the same array is
            // returned.
            if (buffer == null || buffer.Length != 2)
            {
                throw new ArgumentException();
            }

            buffer[0] = _start;

            buffer[1] = _end;

            return buffer;
        }

        public int GetDifference()
        {
            // Since the constructor keeps start at or below end, this is never positive; for
            // example, (2, 5) gives -3.
            return _start - _end;
        }
    }
}
