/*
 * Holds an ordered list of child expressions and treats them as one sequence. It emits a start
 * marker, each child in order, then an end node. It walks itself and all descendants depth first,
 * and renders a bracketed, separated text form. Both walks hold a BoundedCounter for their whole
 * span. Alias children are swapped in place by a visitor. Equality and hashing depend on the
 * context and the children in order.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;

internal sealed partial class CompositeExpression : Expression3, IEnumerable<Expression3>, IEnumerable, IEventBinder
{
	internal CompositeExpression(IStyleSource source, IVisitor6 visitor)
	{
		this.ecou(source, visitor);
	}

	public CompositeExpression()
	{
	}

	public CompositeExpression(IEnumerable<Expression3> expressions)
	{
		foreach (Expression3 item in expressions)
		{
			this.items.Add(item);
		}
	}

	internal IList<Expression3> GetItems()
	{
		return this.items;
	}

	internal DisplayMode3 GetOwner6()
	{
		return this.owner;
	}

	internal void SetOwner(DisplayMode3 value)
	{
		this.owner = value;
	}

	public void Add12(Expression3 item)
	{
		this.items.Add(item);
	}

	public void Add11(string itemName)
	{
		this.items.Add(new NamedReference3(itemName));
	}

	/// <summary>
	/// Only AliasExpression entries are replaced, by whatever the visitor builds from their owner,
	/// primary and secondary parts. Other children stay as they are, and nothing below this level
	/// is visited.
	/// </summary>
	internal override void Visit(IVisitor6 visitor)
	{
		for (int i = 0; i < this.items.Count; i++)
		{
			bool flag = this.items[i] is AliasExpression;
			if (flag)
			{
				this.items[i] = visitor.etzr(this.items[i].GetOwner(), this.items[i].GetPrimary(), this.items[i].GetSecondary());
			}
		}
	}

	internal override void EmitBody(IVisitorHost host, ItemSetHolder holder)
	{
		PathPattern context = this.GetContext();
		// The marker and the end node bracket the children's output, so the start must go first
		// and the end last. The marker also carries whether the context is null.
		host.Host(new SequenceMarker(this.GetOwner(), this.GetContext(), context.IsNull(), this.GetOwner6()));
		foreach (Expression3 item in this.items)
		{
			item.Emit(host, holder);
		}
		host.Host(new SequenceEndNode());
	}

	public override void __n8434553e4cedd6c23429b2a2(IVisitor7 visitor)
	{
		visitor.Visit(this);
	}

	public override bool Equals(object obj)
	{
		CompositeExpression other = obj as CompositeExpression;
		bool same = other != null && object.Equals(this.GetContext(), other.GetContext()) && this.items.Count == other.items.Count;
		if (!same)
		{
			return false;
		}
		for (int i = 0; i < this.items.Count; i++)
		{
			if (!object.Equals(this.items[i], other.items[i]))
			{
				return false;
			}
		}
		return true;
	}

	public override int GetHashCode()
	{
		// Items are folded in order and then the context, matching what Equals compares, so equal
		// sequences hash alike.
		int hashCode = 0;
		foreach (Expression3 item in this.items)
		{
			hashCode = HashCombiner.CombineHash(hashCode, (object)item);
		}
		hashCode = HashCombiner.CombineHash(hashCode, (object)this.GetContext());
		return hashCode;
	}

	internal override IEnumerable<Expression3> GetChildren(BoundedCounter counter)
	{
		// Yields this node first, then every descendant of each child in order. The counter is
		// released only after the last one has been enumerated.
		counter.Acquire();
		yield return this;
		foreach (Expression3 item in this.items)
		{
			foreach (Expression3 child in item.GetChildren(counter))
			{
				yield return child;
			}
		}
		counter.Release();
	}

	public override IResultType GetResultType()
	{
		return IResultType.Sequence;
	}

	internal override string __nd63bbd1f6e1d057accd59089(BoundedCounter counter)
	{
		// When the counter refuses another acquisition, a fixed text is returned instead of
		// recursing, and nothing is released on that path.
		bool flag = !counter.TryAcquire();
		string result;
		if (flag)
		{
			result = StringDecoder2.GetString(1579433257);
		}
		else
		{
			StringBuilder builder;
			using (StringBuilderPool2.PooledBuilder pooled = StringBuilderPool2.Borrow())
			{
				builder = pooled.Builder;
				builder.Append(StringDecoder2.GetString(1580293795));
				foreach (Expression3 item in this.items)
				{
					// A separator is written before an item only once the builder holds more than
					// two characters.
					bool flag2 = builder.Length > 2;
					if (flag2)
					{
						builder.Append(StringDecoder2.GetString(1580704150));
					}
					builder.Append(item.__nd63bbd1f6e1d057accd59089(counter));
				}
				builder.Append(StringDecoder2.GetString(1580293818));
				counter.Release();
				result = builder.ToString();
			}
		}
		return result;
	}

	public IEnumerator<Expression3> GetEnumerator()
	{
		return this.GetItems().GetEnumerator();
	}

	IEnumerator IEnumerable.GetEnumerator()
	{
		return this.GetEnumerator();
	}

	void IEventBinder.Bind(IStyleSource source, Type type, TypeFactory factory)
	{
		// Binding uses a fresh IVisitor6 rather than one supplied by the caller.
		this.ecou(source, new IVisitor6());
	}

	void IEventBinder.__nc8fb41e595cffe61f801d7f9(IVisitorHost host, ValueTypeHandler handler)
	{
		this.EmitBody(host, new ItemSetHolder());
	}

	private readonly IList<Expression3> items = new List<Expression3>();

	private DisplayMode3 owner;
}
