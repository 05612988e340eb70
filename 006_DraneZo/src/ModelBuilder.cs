/*
 * Configures a model with one built-in default attribute computed by EvaluateDefault and one
 * preset mapping, and supplies two cursors for walking collections. PairCursor steps through a
 * CollectionView by index and yields each value as both halves of a pair; ListCursor steps through
 * a list and yields single values. Both use the engine's global scope and signal the end by
 * returning false with an empty pair.
 */
using System;
using System.Collections.Generic;

internal sealed class ModelBuilder : BaseModelBuilder
{
	private sealed class PairCursor : Cursor
	{
		private readonly CollectionView view;

		private int index;

		public PairCursor(ExecutionContext engine, CollectionView font)
			: base(engine)
		{
			Scope = engine.GetEngine().GetGlobals().GetScope();
			view = font;
			index = 0;
		}

		public override bool TryReadNext(out ArgumentNode glyphPosition)
		{
			// The count is read again on every call, so items added during iteration are still
			// reached.
			if (index < view.collection.Items.Count)
			{
				Value2 value = view.collection[index];
				index++;
				glyphPosition = CursorFactory.CreatePair(Context, value, value);
				return true;
			}
			glyphPosition = CursorFactory.CreatePair(Context, null, null);
			return false;
		}
	}

	private sealed class ListCursor : Cursor
	{
		private readonly List<Value2> items;

		private int index;

		private bool finished;

		public ListCursor(ExecutionContext engine, List<Value2> glyphs)
			: base(engine)
		{
			Scope = engine.GetEngine().GetGlobals().GetScope();
			items = glyphs;
			index = 0;
		}

		public override bool TryReadNext(out ArgumentNode glyphPosition)
		{
			// Once the end has been reported, finished keeps the cursor exhausted even if the list
			// grows later.
			if (!finished && index < items.Count)
			{
				Value2 value = items[index];
				index++;
				glyphPosition = CursorFactory.CreateSingle(Context, value, null);
				return true;
			}
			finished = true;
			glyphPosition = CursorFactory.CreatePair(Context, null, null);
			return false;
		}
	}

	protected override void BuildModel()
	{
		AttributeList2 attributes = new AttributeList2(1, false);
		attributes[BuiltinKind.Default] = new FlaggedValue(new ComputedNode(GetContext(), StringTable5.Lookup(-844716092), EvaluateDefault, 0, Mode5.Builtin), true, false, true);
		SetAttributes(attributes);
		MappingTable mappings = new MappingTable(1);
		mappings[EntryRegistry.PresetEntry12] = new FlaggedValue((Value2)StringTable5.Lookup(-843798750), Mode5.Builtin);
		SetMappings(mappings);
	}

	internal Cursor CreateItemCursor(CollectionView font)
	{
		return new PairCursor(GetContext(), font);
	}

	internal Cursor CreateListCursor(CollectionView view)
	{
		return new ListCursor(GetContext(), view.collection.Items);
	}
}
