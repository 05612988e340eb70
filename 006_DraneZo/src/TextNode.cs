/*
 * Holds a positioned glyph record: a character code plus an optional list of composite child
 * nodes. BuildText maps each code through CharClass.hakj and appends the children's strings after
 * the node's own. ToString casts the codes straight to chars. Both borrow a pooled StringBuilder
 * and return it after reading the result.
 */
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;

[ComVisible(true)]
[Scope(ElementKind.Struct)]
internal struct TextNode
{
	public float GetX()
	{
		return x;
	}

	public float GetY()
	{
		return y;
	}

	/// <summary>
	/// Returns the glyph field.
	/// </summary>
	public uint GetWeight()
	{
		return glyph;
	}

	public string BuildText()
	{
		string text = CharClass.hakj(code);
		if (composite == null)
			return text;

		var builder = StringBuilderPool.Rent();
		builder.Append(text);
		// Only direct children are appended; a child's own composite list is not walked.
		foreach (int childCode in composite.Select(c => c.code))
			builder.Append(CharClass.hakj(childCode));

		var result = builder.ToString();
		StringBuilderPool.Return(builder);
		return result;
	}

	internal int GetCode()
	{
		return code;
	}

	internal int GetParentIndex()
	{
		return parentIndex;
	}

	internal List<TextNode> GetChildren()
	{
		return composite;
	}

	public override string ToString()
	{
		var k = StringBuilderPool.Rent();
		// An int cast to char keeps only its low 16 bits, and this path skips CharClass.hakj.
		k.Append((char)code);
		if (composite != null)
			k.Append(composite.Select(c => (char)c.code).ToArray());

		var result = k.ToString();
		StringBuilderPool.Return(k);
		return string.Format("{{x:{0}, y:{1}, glyph={2}, composite={3}}}", GetX(), GetY(), GetWeight(), result);
	}

	internal TextNode(float x, float y, uint glyph, int code, List<TextNode> composite, int str_ind)
	{
		this.x = x;
		this.y = y;
		this.glyph = glyph;
		this.code = code;
		this.composite = composite;
		// The str_ind argument becomes the parent index that GetParentIndex returns.
		parentIndex = str_ind;
	}

	private readonly uint glyph;
	private readonly int code;
	private readonly float y;
	private readonly float x;
	private readonly int parentIndex;
	private readonly List<TextNode> composite;

	internal static class NodeAccessors
	{
		public static int GetParentIndexOf(TextNode node) => node.GetParentIndex();
		public static List<TextNode> GetChildrenOf(TextNode node) => node.GetChildren();
		public static int GetCodeOf(TextNode node) => node.GetCode();
	}
}
