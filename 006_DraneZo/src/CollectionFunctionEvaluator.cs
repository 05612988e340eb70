/*
 * Answers script calls on an ItemCollection24 target, choosing the action by function name. Create
 * unwraps the target and compares the name against each decoded string. Depending on the match, it
 * adds, inserts or removes an element, returns a looked-up element wrapped through ConvertValue,
 * or returns the count as a double. Unknown names raise ScriptException. RegisterFunctions removes
 * five names from the inherited table and sets one more with flag value 1.
 */
using System;
using System.Collections.Generic;
using System.Text;

#pragma warning disable CS1591

internal sealed class CollectionFunctionEvaluator : RegistryComponent
{
	private static readonly Type componentType;

	[System.Runtime.CompilerServices.SpecialName]
	public override Type ComponentType()
	{
		return componentType;
	}

	/// <summary>
	/// Every mutation, and every lookup that finds nothing, falls through to GetEmptyValue. A
	/// caller therefore gets the same result for a missing element as for a call with no value.
	/// </summary>
	protected override Operand Create(string name, Operand target, Operand[] operands)
	{
		ItemCollection24 items = (ItemCollection24)target.GetValue();
		if (!(name == StringDecoder2.GetString(1580438358)))
		{
			if (name == StringDecoder2.GetString(1579633457))
			{
				items.InsertBefore((ElementBase8)operands[0].GetValueObject(), (ElementBase8)operands[1].GetValueObject());
			}
			else if (name == StringDecoder2.GetString(1580670141))
			{
				// The index operand is converted with AsInt before the lookup, and a null result
				// is not treated as an error.
				ElementBase8 element = items.GetAt(operands[0].AsInt());
				if (element != null)
				{
					// ConvertValue is given the element's runtime type rather than ElementBase8,
					// so the script sees the concrete subtype.
					return this.ConvertValue(element, element.GetType());
				}
			}
			else if (name == StringDecoder2.GetString(1580435862))
			{
				ElementBase8 element2 = items.FindByName(operands[0].ToString());
				if (element2 != null)
				{
					return this.ConvertValue(element2, element2.GetType());
				}
			}
			else if (name == StringDecoder2.GetString(1580436764))
			{
				items.Remove((ElementBase8)operands[0].GetValueObject());
			}
			else
			{
				if (!(name == StringDecoder2.GetString(1580889783)))
				{
					// Any name other than the six handled above ends at this throw.
					throw new ScriptException(StringDecoder2.GetString(1579561816));
				}
				return this.ResolveDouble(items.GetCount());
			}
		}
		else
		{
			items.Add((ElementBase8)operands[0].GetValueObject());
		}
		return this.GetEmptyValue();
	}

	static CollectionFunctionEvaluator()
	{
		CollectionFunctionEvaluator.componentType = typeof(ItemCollection24);
	}

	public override void RegisterFunctions()
	{
		this.Remove(StringDecoder2.GetString(1580438358));


		this.Remove(StringDecoder2.GetString(1579633457));


		this.Remove(StringDecoder2.GetString(1580670141));


		this.Remove(StringDecoder2.GetString(1580435862));


		this.Remove(StringDecoder2.GetString(1580436764));


		this.Set(StringDecoder2.GetString(1580726757), (AccessFlags)1);

	}
}
