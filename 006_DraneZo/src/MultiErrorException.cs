/*
 * Describes one or more parse errors as an exception whose Message is built each time it is read.
 * The three-argument constructor stores an error chain of TreeNode8 nodes, rows of token indexes
 * and the token name table, and sets hasDetails. The other constructors leave hasDetails false, so
 * Message falls back to the base text. When details exist, Message walks the chain's first-child
 * links to spell out the input, appends the first node's Length and Width, and lists each row as
 * token names, using EscapeText to make node text printable.
 */
using System;
using System.Text;

/// <summary>
/// Exception that describes several parse errors.
/// </summary>
internal sealed class MultiErrorException
    : Exception
{
    /// <summary>
    /// Only the detailed constructor sets this to true; it decides whether Message is computed here
    /// or taken from the base.
    /// </summary>
    protected bool hasDetails;
    public TreeNode8 ErrorChain;
    /// <summary>
    /// Each row is a sequence of indexes into TokenNames.
    /// </summary>
    public long[][] ErrorRows;
    public string[] TokenNames;
    /// <summary>
    /// Appended after the headings and at the end of every row in Message.
    /// </summary>
    protected string indentUnit = StringDecoder2.GetString(1580706464);

    /// <summary>
    /// Initializes a new instance of the <see cref="MultiErrorException"/> class.
    /// </summary>
    /// <param name="errorChain"></param>
    /// <param name="errorRows"></param>
    /// <param name="tokenNames"></param>
    public MultiErrorException(TreeNode8 errorChain, long[][] errorRows, string[] tokenNames) :
        base(string.Empty)
    {
        // The base receives an empty message because the Message override builds the text.
        hasDetails = true;
        ErrorChain = errorChain;
        ErrorRows = errorRows;
        TokenNames = tokenNames;
    }

    public MultiErrorException()
    {
        hasDetails = false;
    }

    public MultiErrorException(string message) : base(message)
    {
        hasDetails = false;
    }

    /// <summary>
    /// Gets the message
    /// </summary>
    public override string Message
    {
        get {
            if (!hasDetails)
            {
                return base.Message;
            }

            StringBuilder sbArray = new();
            int length = 0;
            // The first pass turns every row into space-separated token names and records the
            // longest row's length, which later limits how far the chain is walked. For rows {3,
            // 5} and {2}, length ends as 2.
            for (int i = 0; i < ErrorRows.Length; i++)
            {
                if (length < ErrorRows[i].Length)
                {
                    length = ErrorRows[i].Length;
                }

                for (int index = 0; index < ErrorRows[i].Length; index++)
                {
                    sbArray.Append(TokenNames[ErrorRows[i][index]]).Append(' ');
                }

                // A marker is added when the row's last index is nonzero, so a row ending in token
                // 0 gets none.
                if (ErrorRows[i][ErrorRows[i].Length - 1] != 0)
                {
                    sbArray.Append(StringDecoder2.GetString(1581071795));
                }

                sbArray.Append(indentUnit).Append(StringDecoder2.GetString(1580726710));
            }

            string message = StringDecoder2.GetString(1579451452);

            TreeNode8 node = ErrorChain.FirstChild;
            // Walks down FirstChild links at most length times, joining node texts with a
            // separator. A node whose Offset is 0 contributes TokenNames[0] and ends the walk
            // early.
            for (int i = 0; i < length; i++)
            {
                if (i != 0)
                {
                    message += StringDecoder2.GetString(1580706615);
                }

                if (node.Offset == 0)
                {
                    message += TokenNames[0];
                    break;
                }

                message += EscapeText(node.Text);
                node = node.FirstChild;
            }

            // The Length and Width appended come from the chain's first child, not from the node
            // where the walk stopped.
            message = message + StringDecoder2.GetString(1579451592) + ErrorChain.FirstChild.Length.ToString() + StringDecoder2.GetString(1579451436) + ErrorChain.FirstChild.Width.ToString();
            message = message + StringDecoder2.GetString(1580704052) + indentUnit;

            // The heading for exactly one row differs from the heading used for any other count.
            if (ErrorRows.Length == 1)
            {
                message = message + StringDecoder2.GetString(1579451611) + indentUnit + StringDecoder2.GetString(1580726710);
            }
            else
            {
                message = message + StringDecoder2.GetString(1579451622) + indentUnit + StringDecoder2.GetString(1580726710);
            }

            message += sbArray.ToString();

            return message;
        }
    }

    /// <summary>
    /// Converts control and special characters to escape sequences.
    /// </summary>
    /// <param name="input"></param>
    /// <returns></returns>
    protected string EscapeText(string input)
    {
        // Each character is handled once. NUL is dropped, the listed control characters, quotes
        // and backslash are replaced by fixed escape strings, printable ASCII from space to tilde
        // is kept, and anything else is written as a numeric escape.
        StringBuilder result = new();
        for (int i = 0; i < input.Length; i++)
        {
            char ch = input[i];
            switch (ch)
            {
                case '\0':
                    continue;

                case '\b':
                    result.Append(StringDecoder2.GetString(1580497234));
                    continue;

                case '\t':
                    result.Append(StringDecoder2.GetString(1580708173));
                    continue;

                case '\n':
                    result.Append(StringDecoder2.GetString(1580709562));
                    continue;

                case '\f':
                    result.Append(StringDecoder2.GetString(1580446556));
                    continue;

                case '\r':
                    result.Append(StringDecoder2.GetString(1580708164));
                    continue;

                case '\"':
                    result.Append(StringDecoder2.GetString(1579551760));
                    continue;

                case '\'':
                    result.Append(StringDecoder2.GetString(1580835361));
                    continue;

                case '\\':
                    result.Append(StringDecoder2.GetString(1580669046));
                    continue;
            }

            char chs = input[i];

            string inputString;
            if ((chs < ' ' || chs > '~'))
            {
                // The code point is formatted with a decoded format string after a decoded prefix.
                // Only the last four characters of that combined string are kept, placed after the
                // escape lead-in.
                inputString = StringDecoder2.GetString(1579483159) + ((int)chs).ToString(StringDecoder2.GetString(1580719855));
                result.Append(StringDecoder2.GetString(1580446551) + inputString.Substring(inputString.Length - 4, 4));
            }
            else
            {
                result.Append(chs);
            }
        }
        return result.ToString();
    }
}
