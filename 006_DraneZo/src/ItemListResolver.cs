/*
 * An evaluator that builds an ExportKey from a key expression and optional name/value attributes,
 * then hands it to the document's aldp with a responder. It returns that responder's result. The
 * key and options evaluators come from the ResolverSource on the first Resolve. An invalid options
 * shape or entry value reports a diagnostic and returns Value2.dhbw without exporting.
 */
using System;
using System.Collections.Generic;

internal sealed class ItemListResolver : Evaluator
{
	private Evaluator keyEvaluator;
	private bool initialized;
	private Evaluator optionsEvaluator;

	public ItemListResolver(ResolverSource source) : base(source)
	{
		keyEvaluator = null;
	}

	protected override object Resolve(PageContext2 context)
	{
		// The evaluators are created on the first resolve and reused after that. A missing options
		// source leaves optionsEvaluator null.
		if (!initialized)
		{
			ResolverSource source = (ResolverSource)btiz;
			keyEvaluator = Evaluator.btje(source.egsd());
			optionsEvaluator = source.egsf() != null ? Evaluator.btje(source.egsf()) : null;
			initialized = true;
		}
		INamed3 name = context.document.algl();
		Value2 key = keyEvaluator.__n9c6a5aa9bc2bd7d9df971a27(context);
		Value2 options;
		if (optionsEvaluator == null)
		{
			options = Value2.dhbw;
		}
		else
		{
			// A null options result is handled the same way as absent options.
			options = optionsEvaluator.__n9c6a5aa9bc2bd7d9df971a27(context) ?? Value2.dhbw;
		}
		IResponder responder = OperationContext.cgek(context.document, context.document.alej().GetDocumentBuilder().emjp());
		try
		{
			string keyText = NameFormatter2.fnla(key);
			List<NamePair> pairs = new List<NamePair>();
			// When options pass gmnb, no pairs are collected and the key is exported alone.
			// Otherwise options must pass gmni, or resolving stops with a diagnostic.
			if (!BigIntegerHelper.gmnb(options))
			{
				if (!BigIntegerHelper.gmni(options))
				{
					Diagnostics2.dxgc(context.document.alej(), StringTable5.Lookup(-843793164));
					return Value2.dhbw;
				}
				Value2 attributes = options.dhcj((Value2)StringTable5.Lookup(-844379336));
				// The same pattern applies to attributes: gmnb skips collection, and anything else
				// must be an ArgumentNode.
				if (!BigIntegerHelper.gmnb(attributes))
				{
					if (!(attributes is ArgumentNode))
					{
						Diagnostics2.dxgc(context.document.alej(), StringTable5.Lookup(-843793257));
						return Value2.dhbw;
					}
					ElementCollection3 entries = ((ArgumentNode)attributes).bodj(ArgumentNode.foe.Entries);
					pairs.Capacity = (int)entries.__n08ccca77b43c87e5e0e2fdee();
					foreach (Value2 entry in entries)
					{
						Value2 entryKey = entry.dhcj((Value2)StringTable5.Lookup(-844755877));
						Value2 entryValue = entry.dhcj((Value2)StringTable5.Lookup(-844736497));
						// The first entry value that fails gmnj is reported with its text
						// appended, and resolving stops there.
						if (!BigIntegerHelper.gmnj(entryValue))
						{
							string valueText = object.ReferenceEquals(entryValue, null) ? null : entryValue.ToString();
							Diagnostics2.dxgc(context.document.alej(), string.Concat(StringTable5.Lookup(-843793227), valueText));
							return Value2.dhbw;
						}
						pairs.Add(new NamePair(entryKey.ToString(), NameFormatter2.fnla(entryValue)));
					}
					// Unsupported names only raise a diagnostic, and the pairs are still sorted
					// and exported.
					if (!AreNamesSupported(context.document.aldp, pairs))
					{
						Diagnostics2.dxgc(context.document.alej(), StringTable5.Lookup(-843793079));
					}
					// Sorts by name with ordinal comparison, so "B" comes before "a" (66 before
					// 97) and entry order doesn't affect the result.
					pairs.Sort(new Comparison<NamePair>(CompareByFirst));
				}
			}
			ExportKey exportKey = new ExportKey(keyText, pairs.ToArray());
			context.document.aldp.__n6616ea7904ed33314710238d(name, exportKey, responder);
		}
		catch (IHandlerResult ex)
		{
			responder.aomz().__n09f3cffb8e3bc9940e116a6a(Value2.dhbw, new Value2[] { ex.bpib() });
		}
		return responder.aomv();
	}

	private static int CompareByFirst(NamePair left, NamePair right)
	{
		return StringComparer.Ordinal.Compare(left.GetFirst(), right.GetFirst());
	}

	private static bool AreNamesSupported(ItemNameSource source, List<NamePair> pairs)
	{
		// Every pair name must appear in the source's list, so an empty pair list passes.
		List<string> supported = source.__n774ced2d399713b95fb4b954();
		foreach (NamePair pair in pairs)
		{
			if (!supported.Contains(pair.GetFirst()))
			{
				return false;
			}
		}
		return true;
	}
}
