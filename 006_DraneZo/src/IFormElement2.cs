/*
 * COM-visible sheet-like contract: read-only type, title, media and owner node, a settable
 * disabled flag, a description, and a Clone method.
 */
using System.Runtime.InteropServices;

[ComPolicy(CompatibilityMode.Full)]
[ComVisible(true)]
internal interface IFormElement2
{
	string Type
	{
		get;
	}

	bool Disabled
	{
		get;
		set;
	}

	EvaluationContext2 OwnerNode
	{
		get;
	}

	IFormElement2 Clone();

	string GetDescription();

	string Title
	{
		get;
	}

	IStringCollection Media
	{
		get;
	}
}
