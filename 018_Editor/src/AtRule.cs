/*
 * Represents an at-rule node with a selector-list condition and child rules, reporting itself as
 * the Media rule kind. Serialize captures SerializeTo output in a pooled builder; SerializeTo
 * writes the header, hands the children to WriteChildren, then closes with a brace. Equality
 * compares chain position, child collection identity and condition items.
 */
using System;
using System.IO;
using System.Text;

internal sealed class AtRule : CompositeNode, IEquatable<AtRule>
{
	private SelectorList condition;

	public AtRule()
	{

	}

	public override string GetName() => StringResolver.Resolve(-1069068305);

	public override CssRuleKind GetKind() => CssRuleKind.Media;

	public SelectorList Condition() => this.condition;

	public void Condition(SelectorList value) => this.condition = value;

	public override string Serialize(ISerializationOptions styles)
	{
		StringBuilder sb = StringBuilderPool.Acquire();
		using (StringWriter writer = new StringWriter(sb))
		{
			this.SerializeTo(styles, writer);
		}

		return StringBuilderPool.Release(sb);
	}

	public override void SerializeTo(ISerializationOptions styles, TextWriter writer)
	{
		// Pretty printing indents by depth minus one tabs, so a node at depth 1 gets none; a depth
		// below 1 would make the string constructor throw.
		string indentString = styles.IsPrettyPrint() ? new string('\t', ((ChainNodeBase)this).GetDepth() - 1) : string.Empty;

		writer.Write(indentString);

		writer.Write('@');
		writer.Write(StringResolver.Resolve(-1069068294));
		writer.Write(' ');
		// The condition must be set before serializing; a null condition throws here.
		writer.Write(this.condition.ToString());
		writer.Write(' ');
		writer.Write(StringResolver.Resolve(-1069068298));

		if (styles.IsPrettyPrint())
		{
			writer.WriteLine();
		}

		this.WriteChildren(styles, writer);

		writer.Write(indentString);
		writer.Write('}');
	}

	public static bool AreEqual(AtRule left, AtRule right)
	{
		if (ReferenceEquals(left, right))
		{
			return true;
		}

		if (ReferenceEquals(right, null) || ReferenceEquals(left, null))
		{
			return false;
		}

		// Children are compared by reference, so two rules with equal but separate child
		// collections are unequal.
		return (object)((ChainNodeBase)left).GetNext() == (object)((ChainNodeBase)right).GetNext()
			   && ReferenceEquals(left.Children(), right.Children())
			   && CollectionHelpers.ContainsSameItems<Identifier4>(left.condition, right.condition);
	}

	public override bool Equals(CssItem other) => AreEqual(this, other as AtRule);

	public bool Equals(AtRule other) => AreEqual(this, other);

	public override bool Equals(object obj) => AreEqual(this, obj as AtRule);
}
