using System.Collections.Generic;

/// <summary>Holds a list of stages that are applied to a context.</summary>
internal sealed class FontOwner
{
	/// <summary>The source direction.</summary>
	public TextDirection Source;

	/// <summary>List of stages.</summary>
	public List<FontDescriptor2> Stages;

	/// <summary>Initializes a new instance of <see cref="FontOwner"/> class.</summary>
	public FontOwner()
	{
		Stages = new System.Collections.Generic.List<FontDescriptor2>();
	}

	/// <summary>Passes the context to every stage.</summary>
	/// <param name="env">The context on which to act.</param>
	public void RunStages( FontContext2 env )
	{
		// Every stage receives the same context, in list order.
		foreach (FontDescriptor2 stage in Stages) stage.SetPayload( env );
	}

	/// <summary>Gets the payload of the first stage.</summary>
	/// <returns>The payload of the first stage, or null when there are no stages.</returns>
	public FontContext2 TakeResult()
	{
		// Only the first stage's payload is read; an empty list gives null.
		if (Stages.Count != 0)
		{
			return Stages[ 0 ].GetPayload();
		}
		else
		{
			return null;
		}
	}
}
