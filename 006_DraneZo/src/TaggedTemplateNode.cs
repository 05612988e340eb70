/*
 * Syntax node pairing a tag expression with a template literal; private setters mean the two
 * children are set only in the constructor. TransformWith passes the tag then the quasi to the
 * enumerator, and Accept dispatches to VisitBinary. Update returns this when both children are
 * unchanged, otherwise a new node.
 */
using System.Runtime.CompilerServices;

internal sealed class TaggedTemplateNode : ListBackedPropertyHost
{
	private ListBackedPropertyHost tag;

	private TemplateLiteralNode quasi;

	public TaggedTemplateNode(ListBackedPropertyHost tag, TemplateLiteralNode literalChunk)
		: base(NodeKind5.TaggedTemplateExpression)
	{
		SetTag(tag);
		SetQuasi(literalChunk);
	}

	[MethodImpl(MethodImplOptions.AggressiveInlining)]
	internal ListBackedPropertyHost GetTag()
	{
		return tag;
	}

	private void SetTag(ListBackedPropertyHost value)
	{
		tag = value;
	}

	[MethodImpl(MethodImplOptions.AggressiveInlining)]
	internal TemplateLiteralNode GetQuasi()
	{
		return quasi;
	}

	private void SetQuasi(TemplateLiteralNode value)
	{
		quasi = value;
	}

	[MethodImpl(MethodImplOptions.AggressiveInlining)]
	private static TaggedTemplateNode Create(ListBackedPropertyHost tag, TemplateLiteralNode literalChunk)
	{
		return new TaggedTemplateNode(tag, literalChunk);
	}

	internal override ElementBase TransformWith(ref ExpressionContext.NodeEnumerator enumerator)
	{
		return enumerator.NextPair(GetTag(), GetQuasi());
	}

	protected internal override object Accept(NodeVisitor evaluator)
	{
		return evaluator.VisitBinary(this);
	}

	public TaggedTemplateNode Update(ListBackedPropertyHost tag, TemplateLiteralNode literalChunk)
	{
		// Uses reference equality: an equal-looking but distinct child instance produces a new
		// node.
		if (ReferenceEquals(tag, GetTag()) && ReferenceEquals(literalChunk, GetQuasi()))
		{
			return this;
		}
		return Create(tag, literalChunk);
	}
}
