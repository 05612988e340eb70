/*
 * Renders an expression tree as text with one StringBuilder. Format creates a formatter, whose
 * constructor is private. It lets the expression dispatch to the visit methods below and returns
 * what they appended. Each visit method writes a fixed opening text, recurses into child nodes
 * through VisitNode or the base visitor, and closes with a fixed suffix. This makes the output
 * nesting follow the tree nesting.
 */
using System;
using System.Text;

internal sealed class CodeFormatter : ContentVisitor
{
	private readonly StringBuilder builder;

	private CodeFormatter()
	{
		builder = new StringBuilder();
	}

	private void Append(string value)
	{
		builder.Append(value);
	}

	private void Append(char value)
	{
		builder.Append(value);
	}

	public static string Format(Expression expression)
	{
		CodeFormatter formatter = new CodeFormatter();
		expression.__n8434553e4cedd6c23429b2a2(formatter);
		return formatter.builder.ToString();
	}

	protected internal override void VisitGroup(DelegateAccessor node)
	{
		Append(StringDecoder2.GetString(1580244956));
		Append(StringDecoder2.GetString(1580244946) + node.GetDelegate().Method.Name + StringDecoder2.GetString(1580244987));
		Append(')');
	}

	protected internal override void VisitNodes(ChainedSource node)
	{
		Append('{');
		base.VisitNodes(node);
		Append(StringDecoder2.GetString(1580244879));
	}

	protected internal override void VisitCompound(CompoundNode node)
	{
		Append(StringDecoder2.GetString(1580244866));
		// The three children are visited in order, with the same separator text between them.
		VisitNode(node.efdg());
		Append(StringDecoder2.GetString(1580704150));
		VisitNode(node.efdi());
		Append(StringDecoder2.GetString(1580704150));
		VisitNode(node.efdk());
		Append(')');
	}

	protected internal override void VisitTag(ValueWrapper3 node)
	{
		// A value is written in one of three ways. A string goes in double quotes without
		// escaping. A value whose ToString is just its type name goes inside a wrapper ending in
		// ')'. Any other value is written as its ToString text. Null gets a fixed text.
		if (node.GetValue() != null)
		{
			string text = node.GetValue().ToString();
			if (node.GetValue() is string)
			{
				Append('"');
				Append(text);
				Append('"');
			}
			else if (text == node.GetValue().GetType().ToString())
			{
				Append(StringDecoder2.GetString(1580244887));
				Append(text);
				Append(')');
			}
			else
			{
				Append(text);
			}
		}
		else
		{
			Append(StringDecoder2.GetString(1580709356));
		}
	}

	protected internal override void VisitMarker(TypeExpression node)
	{
		Append(StringDecoder2.GetString(1580244906));
		Append(node.ValueType().Name);
		Append(')');
	}

	protected internal override void VisitWrapper(TryExpression node)
	{
		Append(StringDecoder2.GetString(1580244923));
		VisitNode(node.etzy());
		Append(StringDecoder2.GetString(1580244558));
		VisitNode(node.euaa());
		Append(StringDecoder2.GetString(1580244547));
	}

	protected internal override void VisitLeaf(WrappedTypeElement node)
	{
		Append(StringDecoder2.GetString(1580244570));
		VisitNode(node.GetInnerType());
		Append(StringDecoder2.GetString(1580704161));
	}

	public override string ToString()
	{
		return builder.ToString();
	}
}
