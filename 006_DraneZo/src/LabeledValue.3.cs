/*
 * Stores a label and an integer fixed at construction and returns them through getters; evaluation
 * always throws, and visiting does nothing.
 */
using System;

internal sealed class LabeledValue : ValueNodeBase
{
	internal LabeledValue(string labelText, int number, Owner owner)
		: base(null, owner)
	{
		label = labelText;
		dybb = number;
	}

	internal int GetNumber()
	{
		int result = dybb;
		return result;
	}

	internal string GetLabel()
	{
		string result = label;
		return result;
	}

	internal override Result __n88bfdfe4fd0dae14cf082f12(bool flag, Scope scope, Result previous, int index = -1)
	{
		// Every call throws NotSupportedException, so this node must not be evaluated.
		throw new NotSupportedException(Localizer.ccvg(1583344512));
	}

	internal override void __n6a9397d69b766799d15fea25(Visitor visitor)
	{
	}
}
