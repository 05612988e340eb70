using System;

/// <summary>
/// Creates cursors over collections. Each step yields the index, the value or an index-value pair,
/// depending on the iteration kind.
/// </summary>
internal sealed class IteratorFactory : BaseModelBuilder
{
	protected override void InitializeTables()
	{
		AttributeList2 attributes = new AttributeList2(1, false);
		attributes.Add(BuiltinKind.Iterator, new FlaggedValue((Value2)new ComputedNode(GetContext(), StringTable5.Lookup(-844716092), new Func<Value2, Value2[], Value2>(InvokeIterator), 0, Mode5.Default), true, false, true));
		SetAttributes(attributes);

		MappingTable mappings = new MappingTable(1);
		mappings[EntryRegistry.PresetEntry12] = new FlaggedValue((Value2)StringTable5.Lookup(-843813981), Mode5.Default);
		SetMappings(mappings);
	}

	internal Cursor CreateIterator(ArgumentNode source, IterationKind kind)
	{
		// ElementCollection3 sources are read by index. Any other source goes through
		// ListIterator.
		if (source is ElementCollection3 collection)
		{
			ArrayIterator iterator = new ArrayIterator(GetContext(), collection, kind);
			iterator.Owner = this;
			return iterator;
		}
		return new ListIterator(GetContext(), source, kind) { Owner = this };
	}

	private sealed class ArrayIterator : Cursor
	{
		private readonly IterationKind kind;
		private readonly ElementCollection3 collection;
		private uint index;
		private bool done;

		public ArrayIterator(ExecutionContext context, ElementCollection3 collection, IterationKind kind) : base(context)
		{
			this.kind = kind;
			this.collection = collection;
			index = 0u;
		}

		/// <summary>
		/// Count is re-read on every step, so items added during iteration are still visited. Once
		/// done is set the cursor stays finished, even if the collection grows.
		/// </summary>
		public override bool TryGetNext(out ArgumentNode result)
		{
			uint count = collection.GetCount();
			uint current = index;
			if (!done && current < count)
			{
				Value2 item;
				collection.TryGetItem(current, out item);
				// Keys yields the index as a number and Values yields the item. Any other kind
				// yields an index-item pair.
				switch (kind)
				{
					case IterationKind.Keys:
						result = CursorFactory.CreateValue(Context, DoubleNumber.Create(current), null);
						break;
					case IterationKind.Values:
						result = CursorFactory.CreateValue(Context, item, null);
						break;
					default:
						result = CursorFactory.CreatePair(Context, DoubleNumber.Create(current), item);
						break;
				}
				index++;
				return true;
			}
			done = true;
			// The end is signalled by false together with a pair of nulls, not a null result.
			result = CursorFactory.CreatePair(Context, null, null);
			return false;
		}
	}

	private sealed class ListIterator : Cursor
	{
		private readonly IterationKind kind;
		private readonly Tensor tensor;
		private readonly Enumerator2 enumerator;
		private uint position;
		private bool done;

		public ListIterator(ExecutionContext context, ArgumentNode source, IterationKind kind) : base(context)
		{
			this.kind = kind;
			// Tensors are indexed directly. Other sources get one enumerator, created here and
			// reused for every step.
			tensor = source as Tensor;
			if (tensor == null)
				enumerator = Enumerator2.Create(source, false);
			position = 0u;
		}

		public override bool TryGetNext(out ArgumentNode result)
		{
			uint count;
			if (tensor != null)
			{
				// Storage is synchronized before each count, so the count and the indexed read
				// come from the same refreshed state.
				tensor.Storage.Synchronize();
				count = tensor.GetCount();
			}
			else
			{
				count = enumerator.GetCount();
			}

			if (!done && position < count)
			{
				if (tensor != null)
				{
					switch (kind)
					{
						case IterationKind.Keys:
							result = CursorFactory.CreateValue(Context, DoubleNumber.Create(position), null);
							break;
						case IterationKind.Values:
							result = CursorFactory.CreateValue(Context, tensor[(int)position], null);
							break;
						default:
							result = CursorFactory.CreatePair(Context, DoubleNumber.Create(position), tensor[(int)position]);
							break;
					}
				}
				else
				{
					Value2 item;
					enumerator.TryGetItem(position, out item);
					switch (kind)
					{
						case IterationKind.Keys:
							result = CursorFactory.CreateValue(Context, DoubleNumber.Create(position), null);
							break;
						case IterationKind.Values:
							result = CursorFactory.CreateValue(Context, item, null);
							break;
						default:
							result = CursorFactory.CreatePair(Context, DoubleNumber.Create(position), item);
							break;
					}
				}
				position++;
				return true;
			}
			done = true;
			result = CursorFactory.CreatePair(Context, null, null);
			return false;
		}
	}
}
