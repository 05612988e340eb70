/*
 * Renderer element that wraps an existing Node2 instead of building one. CreateElementNode hands
 * back the stored node, enumeration treats it as a NodeMap and yields its key/value pairs, and
 * GetValueByPath walks nested maps key by key. When the node reports changes, GetSecondaryTarget
 * converts it back to an expression, serializes that to text and reparses it through the owner's
 * header factory.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;

[ComVisible(true)]
[ScopeAttribute(ElementKind.Dictionary)]
internal sealed class DictionaryObject : RenderTargetBase, IEnumerable<KeyValuePair<Node2, Node2>>, IEnumerable
{
	private Node2 node;
	private FormulaNode secondaryTarget;

	private DictionaryObject(Exporter exporter, ValueRenderer parent, FormulaNode widget, ValueRenderer logicalParent, Node2 node) : base(exporter, parent, widget, logicalParent)
	{
		this.node = node;
	}

	internal override string GetNodeName()
	{
		return StringDecoder2.GetString(1580268572);
	}

	public override Node2 CreateElementNode()
	{
		return node;
	}

	public IEnumerator<KeyValuePair<Node2, Node2>> GetEnumerator()
	{
		return ((NodeMap)node).GetPairs().GetEnumerator();
	}

	IEnumerator IEnumerable.GetEnumerator()
	{
		return GetEnumerator();
	}

	internal static DictionaryObject Create(Exporter exporter, ValueRenderer parent, FormulaNode widget, ValueRenderer logicalParent, Node2 node)
	{
		return new DictionaryObject(exporter, parent, widget, logicalParent, node);
	}

	/// <summary>
	/// Gets a value by a path of keys.
	/// </summary>
	public override T GetValueByPath<T>(params string[] path)
	{
		IEnumerator names = path.GetEnumerator();
		Node2 current = node;
		while (names.MoveNext())
		{
			string name = (string)names.Current;
			try
			{
				// When the current node is not a NodeMap it stays unchanged, so keys past a leaf
				// are ignored; an empty path returns the root node.
				NodeMap map = current as NodeMap;
				if (map != null)
				{
					current = map[name];
				}
			}
			catch
			{
				// Any failure of the key lookup is replaced by an ArgumentException that carries
				// only the key.
				throw new ArgumentException(name);
			}
		}
		return (T)(object)current;
	}

	protected override FormulaNode GetSecondaryTarget()
	{
		// Only a modified node triggers a rebuild; otherwise the last rebuilt target is returned,
		// or the base target if none was built.
		if (CreateElementNode().IsModified())
		{
			Expression3 expression = TypeMapper2.ConvertBack(CreateElementNode());
			ITextSerializer2 serializer = new SerializerBuilder().WithTransformer(PassthroughTransformer.Instance).Build();
			ObjectFactory9 factory = Owner().GetHeader();
			secondaryTarget = factory.CreateRdtFromString(serializer.SerializeToString(expression));
		}
		return secondaryTarget ?? base.GetSecondaryTarget();
	}
}
