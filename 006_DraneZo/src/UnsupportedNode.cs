/*
 * Stores a name and an integer for a node; duplicating it throws NotSupportedException and Accept
 * never calls the visitor.
 */
using System;

internal sealed partial class UnsupportedNode : amk
{
	internal UnsupportedNode(string name, int uniContent, ikr resource)
		: base(null, resource)
	{
		fogk = name;
		fogj = uniContent;
	}

	internal int GetIndex()
	{
		int result = fogj;
		return result;
	}

	internal string GetName()
	{
		string result = fogk;
		return result;
	}

	internal override ddd Duplicate(bool isDeep, RunContext parent, ddd destPage, int position = -1)
	{
		throw new NotSupportedException(LocalizedStrings.zdm(1905720716));
	}

	internal override void Accept(khz visitor)
	{
	}
}
