/*
 * Builds a module that registers one callable property and one export entry, and creates
 * enumerators over the entries of an ObjectIdMap. Key and value enumerators wrap the map's key or
 * value collection in a ProjectionSequence. The pair enumerator walks the entries by index, in the
 * order the dictionary keeps them. Each enumerator gets this module assigned to fkmh.
 */
using System;
using System.Text;

internal sealed class MappingSource : ModuleBase
{
	protected override void InitializeProperties()
	{
		// The single property, keyed ccos, wraps InvokeMethod in a callback and is handed to fkmv
		// before the export table is built and handed to fkmw.
		ArgumentList argumentList = new ArgumentList(1, false);
		argumentList[WellKnownKeys.ccos] = new ValueDescriptor(new CallbackFunction(fkmm(), StringDecoder2.GetString(1580664529), InvokeMethod, 0, BindingFlags2.vrk), true, false, true);
		fkmv(argumentList);
		ExportTable exportTable = new ExportTable(1);
		exportTable[NameRegistry3.Builtin12] = new ValueDescriptor(StringDecoder2.GetString(1579489911), BindingFlags2.vrk);
		fkmw(exportTable);
	}

	internal ResolvedSymbol CreateEntryEnumerator(ObjectIdMap argument)
	{
		return new PairEnumerator(fkmm(), argument)
		{
			fkmh = this
		};
	}

	internal ResolvedSymbol CreateKeyEnumerator(ObjectIdMap argument)
	{
		return new ResolvedSymbol.ProjectionSequence(fkmm(), argument.entries.GetKeyCollection())
		{
			fkmh = this
		};
	}

	internal ResolvedSymbol CreateValueEnumerator(ObjectIdMap argument)
	{
		return new ResolvedSymbol.ProjectionSequence(fkmm(), argument.entries.GetValueCollection())
		{
			fkmh = this
		};
	}

	private sealed class PairEnumerator : ResolvedSymbol
	{
		private readonly InsertionOrderedDictionary<ScriptValue2, ScriptValue2> pairs;

		/// <summary>
		/// Counts the pairs already returned and is also the index of the next pair.
		/// </summary>
		private int position;

		public PairEnumerator(Context6 subject, ObjectIdMap argument)
			: base(subject)
		{
			pairs = argument.entries;
			position = 0;
		}

		public override bool TryGetNext(out ArrayObject s)
		{
			// With two entries, the first two calls return the pairs at indexes 0 and 1, and the
			// third call returns false.
			if (position < pairs.Count)
			{
				ScriptValue2 key = pairs.GetKeyAt(position);
				// The value is looked up by the key taken at the current index.
				ScriptValue2 value = pairs[key];
				position++;
				s = BindingResolver4.CreateForPair(AppHost, key, value);
				return true;
			}
			// Even at the end, s is set to a pair built from two nulls rather than left empty.
			s = BindingResolver4.CreateForPair(AppHost, null, null);
			return false;
		}
	}
}
