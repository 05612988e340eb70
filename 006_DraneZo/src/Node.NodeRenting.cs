/*
 * Base for the parser's pooled nodes: each node records its token type and is rented from a
 * PoolSet through the static Rent methods, which take a node from a per-type holder and can seed
 * its text. Subclasses override Reset to return themselves to that holder, IsReady to clear their
 * state, and ReleaseResources to give back their builders on Dispose. ResetNode exposes the
 * protected Reset so code outside the hierarchy can return a node.
 */
using System;

internal abstract partial class Node : IReadinessCheck, IDisposable
{
	public static readonly Node Sentinel = new NullNode();

	private readonly HtmlTokenType nodeType;

	public HtmlTokenType GetNodeType()
	{
		return nodeType;
	}

	public override string ToString()
	{
		return Formatter2.fdju(nodeType);
	}

	protected virtual void Reset()
	{
	}

	public virtual bool IsReady()
	{
		return true;
	}

	/// <summary>
	/// Private, so only types nested inside Node can derive from it.
	/// </summary>
	private Node(HtmlTokenType type)
	{
		nodeType = type;
	}

	public static TextNode RentEntry(PoolSet pool, string text)
	{
		TextNode node = pool.bzjr().Value();
		node.AppendText(text);
		return node;
	}

	public static TextNode RentEntry(PoolSet pool, char character)
	{
		TextNode node = pool.bzjr().Value();
		node.AppendText(character);
		return node;
	}

	public static CommentNode RentComment(PoolSet pool)
	{
		return pool.bzjs().Value();
	}

	public static CommentNode RentComment(PoolSet pool, string text, bool isBogus)
	{
		CommentNode comment = pool.bzjs().Value();
		comment.AppendText(text);
		comment.IsBogus = isBogus;
		return comment;
	}

	public static DoctypeNode RentDoctype(PoolSet pool)
	{
		return pool.bzjt().Value();
	}

	public static DeclarationNode RentDeclaration(PoolSet pool)
	{
		return pool.bzju().Value();
	}

	/// <summary>
	/// Turns the name into a string with dgyf() and reuses the string overload.
	/// </summary>
	public static DeclarationNode RentDeclaration(PoolSet pool, AttributeName2 name)
	{
		return RentDeclaration(pool, name.dgyf());
	}

	public static DeclarationNode RentDeclaration(PoolSet pool, string name)
	{
		DeclarationNode declaration = RentDeclaration(pool);
		declaration.AppendText(name);
		return declaration;
	}

	public static ElementNode RentElement(PoolSet pool)
	{
		return pool.bzjv().Value();
	}

	public static ElementNode RentElement(PoolSet pool, AttributeName2 name)
	{
		return RentElement(pool, name.dgyf());
	}

	public static ElementNode RentElement(PoolSet pool, string name)
	{
		ElementNode element = RentElement(pool);
		element.AppendText(name);
		return element;
	}

	public static void ResetNode(Node node)
	{
		node.Reset();
	}

	protected virtual void ReleaseResources(bool disposing)
	{
	}

	public void Dispose()
	{
		ReleaseResources(disposing: true);
		GC.SuppressFinalize(this);
	}
}
