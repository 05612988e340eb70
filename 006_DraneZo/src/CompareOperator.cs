/*
 * Implements a greater-or-equal operator over the two top operands of an execution context and
 * appends a boolean result. Two numbers are compared as floats or as 64-bit integers, depending on
 * their concrete types. Two text segments are compared with CompareTo, and any other pair reports
 * an error. Process returns true in every case.
 */
using System;
using System.Runtime.Serialization;

[Serializable]
internal sealed class CompareOperator : ProcessorSet
{
	private bool typesInitialized = false;

	public CompareOperator()
	{
		// typesInitialized is an instance field that starts false, so every instance built by this
		// constructor runs the initializer.
		bool a = !typesInitialized;
		if (a)
		{
			InitializeAllowedTypes();
			typesInitialized = true;
		}
	}

	public CompareOperator(SerializationInfo a, StreamingContext b)
	{
	}

	public override string GetKindName()
	{
		return StringDecoder2.GetString(1580224108);
	}

	private void InitializeAllowedTypes()
	{
		allowedTypes = new Type[] { typeof(ProtocolMessage), typeof(ProtocolMessage) };
	}

	public override bool Process(ExecutionContext a)
	{
		bool b = a.CheckTopTypes(typeof(NumericValue3), typeof(NumericValue3));
		if (b)
		{
			NumericValue3 c = a.PeekDnh();
			NumericValue3 d = a.PeekDnh();
			bool e = (d is IntegerValue6 || d is LongValue) && c is NumericValue5;
			if (e)
			{
				// The operand obtained second is the left side, so the result is d >= c.
				a.Append(d.ToSingle() >= c.ToSingle());
			}
			else
			{
				bool f = (d is IntegerValue6 || d is LongValue) && c is LongValue;
				if (f)
				{
					a.Append(d.ToInt64() >= c.ToInt64());
				}
				else
				{
					a.Append(d.CompareTo(c) >= 0);
				}
			}
		}
		else
		{
			bool g = a.CheckTopTypes(typeof(TextSegment2), typeof(TextSegment2));
			if (g)
			{
				TextSegment2 h = a.PeekAbei();
				TextSegment2 i = a.PeekAbei();
				a.Append(i.CompareTo(h) >= 0);
			}
			else
			{
				ProtocolMessage.SendError(a, new NameOnlyHandler());
			}
		}

		return true;
	}
}
