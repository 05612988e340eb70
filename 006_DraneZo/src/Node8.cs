/// <summary>
/// Node factory with three fixed names. Its static methods build a leaf from an integer, a
/// composite from two nodes, or a node carrying an integer and an object array.
/// </summary>
internal class Node8 : Signature2
{
	protected static readonly string[] Names = new string[]
	{
		StringDecoder2.GetString(1579334174),
		StringDecoder2.GetString(1579334162),
		StringDecoder2.GetString(1579334176)
	};

	public static Node8 CreateLeaf(int value)
	{
		int num = value;
		
		return new ValueKey3(num);
	}

	public static Node8 CreateComposite(Node8 first, Node8 second)
	{
		Node8 left = first;
		
		Node8 right = second;
		
		return new RayPair(left, right);
	}

	public static Node8 CreateWithHandler(int value, DynamicArray<object> handler)
	{
		int num = value;
		
		DynamicArray<object> array = handler;
		
		return new CompositeKey(num, array);
	}
}
