using System.Collections.Generic;
using System.IO;

/// <summary>
/// Cursor over the tokens produced by a scanner.
/// </summary>
internal sealed class NodeCursor : StringTable9
{
    #region Private fields

    public PatternScanner Scanner;

    private ByteReader4 reader;

    public TreeNode8 Current;

    public TreeNode8 Peeked;

    private long peekedOffset;
    private long tokenCount;
    private long[] entry;
    private readonly List<long[]> expectedEntries = new List<long[]>();
    private long expectedOffset = -1L;

    #endregion

    #region Constructors

    public NodeCursor(Stream stream)
    {
        reader = new ByteReader4(stream, 1, 1);
        Scanner = new PatternScanner(reader);
        Current = new TreeNode8();
        peekedOffset = -1L;
        tokenCount = 0L;
    }

    public NodeCursor(TextReader input)
    {
        reader = new ByteReader4(input, 1, 1);
        Scanner = new PatternScanner(reader);
        Current = new TreeNode8();
        peekedOffset = -1L;
        tokenCount = 0L;
    }

    public NodeCursor(PatternScanner input)
    {
        Scanner = input;
        Current = new TreeNode8();
        peekedOffset = -1L;
        tokenCount = 0L;
    }

    #endregion

    #region Private methods

    //
    // Summary:
    //     Moves to the next token, reading it from the scanner if necessary, and
    //     checks that it has the expected offset.
    //
    // Returns:
    //     The token that was moved to.
    private TreeNode8 Expect(int offset)
    {
        TreeNode8 previous = Current;
        if (Current.FirstChild != null)
        {
            Current = Current.FirstChild;
        }
        else
        {
            TreeNode8 next = Scanner.NextToken();
            Current.FirstChild = next;
            Current = next;
        }

        peekedOffset = -1L;
        if (Current.Offset == offset)
        {
            tokenCount++;
            return Current;
        }

        Current = previous;
        expectedOffset = offset;
        throw BuildResult();
    }

    public TreeNode8 Advance()
    {
        if (Current.FirstChild != null)
        {
            Current = Current.FirstChild;
        }
        else
        {
            TreeNode8 nextFlag = Scanner.NextToken();
            Current.FirstChild = nextFlag;
            Current = nextFlag;
        }

        peekedOffset = -1L;
        tokenCount++;
        return Current;
    }

    //
    // Summary:
    //     Look ahead to a token lookAhead places from the current token.
    //
    // Parameters:
    //   lookAhead:
    //     The number of tokens to read ahead.
    //
    // Returns:
    //     The token at the given distance from the current token.
    public TreeNode8 Skip(int lookAhead)
    {
        var node = Current;
        for (var i = 0; i < lookAhead; i++)
        {
            if (node.FirstChild != null)
            {
                node = node.FirstChild;
                continue;
            }

            var nextFlag = Scanner.NextToken();
            node = node.FirstChild = nextFlag;
        }

        return node;
    }

    private long PeekOffset()
    {
        TreeNode8 nextFlag = Current.FirstChild;
        Peeked = nextFlag;
        if (nextFlag == null)
        {
            nextFlag = Scanner.NextToken();
            Current.FirstChild = nextFlag;
            return peekedOffset = nextFlag.Offset;
        }

        return peekedOffset = Peeked.Offset;
    }

    public MultiErrorException BuildResult()
    {
        expectedEntries.Clear();

        var expected = new bool[8];
        int scan1;
        for (scan1 = 0; scan1 < 8; scan1++)
        {
            expected[scan1] = false;
        }

        if (expectedOffset >= 0)
        {
            expected[expectedOffset] = true;
            expectedOffset = -1;
        }

        for (var i = 0; i < 8; i++)
        {
            if (!expected[i])
            {
                continue;
            }

            entry = new long[] { i };
            expectedEntries.Add(entry);
        }

        var choices = new long[expectedEntries.Count][];
        for (var i = 0; i < expectedEntries.Count; i++)
        {
            choices[i] = expectedEntries[i];
        }

        return new MultiErrorException(Current, choices, StringTable9.enmn);
    }

    #endregion

    #region Overrides

    public void Flush()
    {
    }

    public void Close()
    {
    }

    #endregion
}
