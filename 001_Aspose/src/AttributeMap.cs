/*
 * Keeps a base map of attribute entries and, on Render, returns a copy with missing entries filled
 * in from the parameters. The stored map is never changed, because each call starts from a fresh
 * copy, so defaults added in one call do not carry into the next. Each added value is a
 * ConnectorPair stored under its own first element.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

internal sealed class AttributeMap : ITemplateRenderer
{
	public AttributeMap()
	{
		this.attributes = new Dictionary<ObjectIdentifier, object>();
	}

	/// <summary>
	/// A null entries argument gives an empty map, the same as the parameterless constructor.
	/// </summary>
	public AttributeMap(KeyedEntries entries)
	{
		if (entries != null)
		{
			this.attributes = entries.ToDictionary();
			return;
		}
		this.attributes = new Dictionary<ObjectIdentifier, object>();
	}

	public KeyedEntries Render(IDictionary<AttributeId, object> parameters)
	{
		return new KeyedEntries(this.MergeAttributes(parameters));
	}

	protected IDictionary<ObjectIdentifier, object> MergeAttributes(IDictionary<AttributeId, object> parameters)
	{
		Dictionary<ObjectIdentifier, object> dictionary = new Dictionary<ObjectIdentifier, object>(this.attributes);
		AttributeMap.AddDefaults(parameters, dictionary);
		return dictionary;
	}

	/// <summary>
	/// Each default is added only when its key is absent, so entries already in the map win. The
	/// footer value is taken from DateTime.UtcNow at the time of the call.
	/// </summary>
	private static void AddDefaults(IDictionary<AttributeId, object> parameters, IDictionary<ObjectIdentifier, object> target)
	{
		if (!target.ContainsKey(PresetStyles.blqu))
		{
			object value;
			if (parameters.TryGetValue(AttributeId.ContentType, out value))
			{
				ConnectorPair pair = new ConnectorPair(PresetStyles.blqu, new ElementGroup((ObjectIdentifier)value));
				target[pair.GetFirst()] = pair;
			}
		}
		if (!target.ContainsKey(PresetStyles.DefaultFooterStyle))
		{
			ConnectorPair pair2 = new ConnectorPair(PresetStyles.DefaultFooterStyle, new ElementGroup(new DateTimeValue(DateTime.UtcNow)));
			target[pair2.GetFirst()] = pair2;
		}
		if (!target.ContainsKey(PresetStyles.DefaultBodyStyle))
		{
			// This value is read through the indexer rather than TryGetValue, so Digest must be in
			// parameters whenever DefaultBodyStyle is missing.
			byte[] bytes = (byte[])parameters[AttributeId.Digest];
			ConnectorPair pair3 = new ConnectorPair(PresetStyles.DefaultBodyStyle, new ElementGroup(new BigIntegerValue(bytes)));
			target[pair3.GetFirst()] = pair3;
		}
		if (!target.ContainsKey(PresetStyles.DefaultTotalStyle))
		{
			object value2;
			if (parameters.TryGetValue(AttributeId.SignatureAlgorithm, out value2))
			{
				// When SignatureAlgorithm is present, DigestAlgorithm must be present too, because
				// it is read through the indexer.
				FunctionWrapper first = (FunctionWrapper)parameters[AttributeId.DigestAlgorithm];
				FunctionWrapper second = (FunctionWrapper)value2;
				EitherOperand operand = new EitherOperand(first, EitherOperand.TagOne, second);
				ConnectorPair pair4 = new ConnectorPair(PresetStyles.DefaultTotalStyle, new ElementGroup(operand));
				target[pair4.GetFirst()] = pair4;
			}
		}
	}

	private readonly IDictionary<ObjectIdentifier, object> attributes;
}
