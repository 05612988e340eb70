/*
 * Records a node with a start and end range, an offset and an index, and pushes the index back to
 * the node in ApplyIndex. The node's type decides each behaviour. ChildBuilder nodes give their
 * content as text and receive the range shifted by offset, character cells give one character, and
 * several element types receive only the index. Equality and hashing use node identity, start and
 * end but not offset or index, so SetIndex never changes equality or the hash.
 */
using System.Text;

internal sealed class SyntaxSpan
{
    private readonly Node10 node;

    private int offset;

    private int start;

    private int end;

    private int index;

    internal SyntaxSpan(Node10 node, int offset, int start, int end, int index)
	{
		this.node = node;
		this.offset = offset;
		this.start = start;
		this.end = end;
		this.index = index;
	}

	internal Node10 GetNode()
	{
		return node;
	}

	private int GetOffset()
	{
		return offset;
	}

	internal int GetStart()
	{
		return start;
	}

	internal int GetEnd()
	{
		return end;
	}

	private int GetIndex()
	{
		return index;
	}

	internal void SetIndex(int index)
	{
		this.index = index;
	}

	public int GetLength()
    {
        return end - start;
    }

	public string GetText()
	{
		if (node is ChildBuilder)
		{
			return ((ChildBuilder)(object)node).GetContent().ToString();
		}
		if (node is CharacterCell)
		{
			return new string(new char[] { ((CharacterCell)(object)node).GetCharacter() });
		}
		return null;
	}

    public void ApplyIndex()
    {
        if (node is ChildBuilder)
            ((ChildBuilder)(object)node).UpdateRange(index, start - offset, end - offset);
        else if (node is CharacterCell)
            ((CharacterCell)(object)node).UpdateMinOrder(index);
        else if (node is NumberElement)
            ((NumberElement)(object)node).UpdateMinOrder(index);
        else if (node is FilterElementBase)
            ((FilterElementBase)(object)node).UpdateMinOrder(index);
        else if (node is MarkupElement2)
            ((MarkupElement2)(object)node).UpdateMinOrder(index);
    }

    public override bool Equals(object obj)
    {
        if (obj is SyntaxSpan)
        {
            SyntaxSpan span = (SyntaxSpan)obj;
            if ((object)span.GetNode() != (object)node)
            {
                return false;
            }

            if (span.GetStart() != start)
            {
                return false;
            }

            if (span.GetEnd() != end)
            {
                return false;
            }

            return true;
        }

        return false;
    }

    public override int GetHashCode()
    {
        int num = ((node != null) ? node.GetHashCode() : 0);
        // Example with node hash 0, start 2 and end 5: first num = (0^2)+0 = 2, then (2^5)+(2<<11)
        // = 7+4096 = 4103.
        num = (num ^ start) + (num << 19);
        num = (num ^ end) + (num << 11);
        return num;
    }

	public string Serialize()
	{
		StringBuilder stringBuilder = new StringBuilder();
		char value;
		// Type checks run in this order, so a node matching several types gets the first tag, and
		// any other type gets '?'.
		if (node is ChildBuilder)
		{
			value = 'T';
		}
		else if (node is CharacterCell)
		{
			value = 'C';
		}
		else if (node is ResultType68)
		{
			value = 'B';
		}
		else if (node is NumberElement)
		{
			value = '#';
		}
		else if (node is FilterElementBase)
		{
			value = 'G';
		}
		else if (node is MarkupElement2)
		{
			value = 'L';
		}
		else
		{
			value = '?';
		}

		stringBuilder.Append(value);
		stringBuilder.Append(StringDecoder2.GetString(1580709942) + start + StringDecoder2.GetString(1580709144) + end + StringDecoder2.GetString(1580229924) + offset + StringDecoder2.GetString(1579570250) + index + StringDecoder2.GetString(1580704161));
		return stringBuilder.ToString();
	}
}
