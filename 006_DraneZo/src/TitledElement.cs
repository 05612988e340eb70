/*
 * A serializable item with a title, a tag list and a parent item, which accepts a visitor by
 * passing itself to Visit.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;

[Serializable]
internal sealed class TitledElement : ItemBase3, IVisitable2
{
	public TitledElement()
	{
		// Tags therefore starts as an empty list rather than null.
		Tags = new List<string>();
	}

	public string Title { get; set; }

	public List<string> Tags { get; set; }

	public ItemBase3 Parent { get; set; }

	[DebuggerStepThrough]
	public override void Process(IVisitor8 visitor)
	{
		visitor.Visit(this);
	}
}
