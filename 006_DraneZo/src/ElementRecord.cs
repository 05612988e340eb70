/*
 * An operator that takes an array from the execution context. It replaces executable string
 * literals in the array with the ArgumentHandlers they resolve to in the binding table, then
 * pushes the same array back. The recursive binding walks nested arrays in place. A list-building
 * variant instead copies bound elements into a new list. ParseProcedure splits a flat run of
 * elements into nested PayloadNode2 groups at two literal texts, one opening a group and one
 * closing it.
 */
using System;
using System.Text;
using System.Linq;
using System.Diagnostics;
using System.Collections.Generic;
using System.Runtime.Serialization;

[Serializable]
internal sealed class ElementRecord : NodeRegistry
{
	private bool initialized = false;
	
	public ElementRecord() : base()
	{
		if (!initialized)
		{
			InitializeTypes();
			initialized = true;
		}
	}
	
	/// <summary>
	/// The serialization constructor skips InitializeTypes, so allowedTypes is left to the base
	/// class.
	/// </summary>
	public ElementRecord(SerializationInfo info, StreamingContext context) : base(info, context)
	{
	}
	
	public override string GetKindName()
	{
		return StringDecoder2.GetString(1580232925);
	}
	
	private void InitializeTypes()
	{
		allowedTypes = new Type[] { typeof(ArrayNode) };
	}
	
	public override bool Process(ExecutionContext context)
	{
		// The array is bound in place, and then that same object is pushed.
		ArrayNode array = context.PeekAnb();
		BindProcedure(array, context.GetBindingTable());
		context.Push(array);
		return true;
	}
	
	private void BindProcedure(ArrayNode array, ScopeStack instance)
	{
		// A PayloadNode2 that is not writable is left untouched, nested arrays included. A
		// writable one is set to access level 2 before its elements are bound.
		if (array is PayloadNode2)
		{
			if (!array.CanWrite())
			{
				return;
			}
			array.SetAccess(2);
		}
		for (int _i = 0; _i < array.Count(); _i++)
		{
			ProtocolMessage val = array.GetElement(_i);
			// A literal whose resolution is not an ArgumentHandler stays as it is. Every other
			// element that is an ArrayNode is bound recursively, depth first.
			if (val.IsExecutable() && val is StringLiteral)
			{
				ProtocolMessage v = instance.Resolve(val);
				if (v is ArgumentHandler)
				{
					array.AssignAt(_i, (ArgumentHandler)v);
				}
			}
			else
			{
				if (val is ArrayNode)
				{
					BindProcedure((ArrayNode)val, instance);
				}
			}
		}
	}
	
	/// <summary>
	/// Appends to semitones instead of editing the array. A read-only PayloadNode2, or a writable
	/// one that is not executable, is appended whole without descending into it.
	/// </summary>
	private void BindProcedure(ArrayNode array, List<ProtocolMessage> semitones, ScopeStack instance)
	{
		if (array is PayloadNode2)
		{
			if (array.CanWrite())
			{
				array.SetAccess(2);
				if (!array.IsExecutable())
				{
					semitones.Add(array);
					return;
				}
			}
			else
			{
				semitones.Add(array);
				return;
			}
		}
		for (int _i = 0; _i < array.Count(); _i++)
		{
			ProtocolMessage val = array.GetElement(_i);
			if (val.IsExecutable() && val is StringLiteral)
			{
				_i = BindElement(array, val, semitones, instance, _i);
			}
		}
	}
	
	/// <summary>
	/// An executable array is rebuilt through a fresh list by recursion and copied into a new
	/// ArrayNode with the old label and empty flag. That copy is disabled when the enclosing array
	/// is executable. The saved reference restores the caller's list afterwards, and the index is
	/// returned unchanged.
	/// </summary>
	private int BindElement(ArrayNode array, ProtocolMessage val, List<ProtocolMessage> semitones, ScopeStack instance, int _i)
	{
		if (val.IsExecutable() && val is StringLiteral)
		{
			ProtocolMessage v = instance.Resolve(val);
			if (v is ArgumentHandler)
			{
				semitones.Add(v);
			}
			else
			{
				semitones.Add(val);
			}
		}
		else
		{
			if (val.IsExecutable() && val is ArrayNode)
			{
				if (val is PayloadNode2)
				{
					Console.WriteLine();
				}
				ArrayNode array2 = ((ArrayNode)val);
				List<ProtocolMessage> tempSemitones = semitones;
				semitones = new List<ProtocolMessage>();
				BindProcedure(array2, semitones, instance);
				ArrayNode newArray = new ArrayNode(array2.label, semitones.ToArray(), 0, semitones.Count, array2.IsEmpty());
				if (array.IsExecutable())
				{
					newArray.Disable();
				}
				semitones = tempSemitones;
				semitones.Add(newArray);
			}
			else
			{
				semitones.Add(val);
			}
		}
		return _i;
	}
	
	/// <summary>
	/// Example: starting at 0 on [a, open, b, close, c, close], a is added. The opening literal
	/// recurses from 2, adds b and returns {true, 3}, so a PayloadNode2 holding b is added and
	/// scanning resumes at 4. Then c is added, and the break at 5 returns {true, 5}.
	/// </summary>
	private object[] ParseProcedure(ArrayNode array, List<ProtocolMessage> semitones, ScopeStack instance, int _index)
	{
		int index = _index;
		ProtocolMessage val = null;
		for (; index < array.Count(); index++)
		{
			val = array.GetElement(index);
			if (val is StringLiteral && ((StringLiteral)val).GetText().Equals(StringDecoder2.GetString(1580709942)))
			{
				List<ProtocolMessage> tempSemitones = semitones;
				semitones = new List<ProtocolMessage>();
				object[] returns = ParseProcedure(array, semitones, instance, index + 1);
				if ((bool)returns[0])
				{
					PayloadNode2 newOpn = new PayloadNode2(semitones.ToArray(), array.IsEmpty());
					newOpn.SetAccess(2);
					index = (int)returns[1];
					semitones = tempSemitones;
					semitones.Add(newOpn);
				}
				else
				{
					// An unclosed nested run makes returns[1] equal Count, so the outer loop ends
					// here. The opening literal's resolution and the collected elements are
					// spliced flat into the outer list.
					ProtocolMessage v = instance.Resolve(val);
					if (v == null)
					{
						Console.WriteLine();
					}
					tempSemitones.Add(v);
					index = (int)returns[1];
					foreach (ProtocolMessage item in semitones)
					{
						tempSemitones.Add(item);
					}
					semitones = tempSemitones;
				}
			}
			else
			{
				if (val is StringLiteral && ((StringLiteral)val).GetText().Equals(StringDecoder2.GetString(1580709332)))
				{
					break;
				}
				else
				{
					semitones.Add(val);
				}
			}
		}
		// val holds the last element examined, so true means the loop broke on the closing
		// literal. An empty range leaves val null and yields false.
		if (!(val is StringLiteral) || !((StringLiteral)val).GetText().Equals(StringDecoder2.GetString(1580709332)))
		{
			return new object[] { false, index };
		}
		else
		{
			return new object[] { true, index };
		}
	}
}
