/// <summary>
/// Stores script steps by name, each created from the matching position in ScriptStep.StepNames. It
/// executes steps that report themselves not yet completed, one at a time through GetLoaded or all
/// together through PrepareAll.
/// </summary>
internal abstract class ValueStore3 {
	public abstract int GetCount();
	private System.Collections.Generic.IDictionary<string, object> steps = new System.Collections.Generic.Dictionary<string, object>();

	protected ValueStore3()
	{
	}

	internal virtual void SetValue(string name, FlagHelper flags)
	{
		// Replaces any earlier step under the same name; a failed or unknown name stores null.
		steps[name] = CreateStep(name, flags);
	}

	private object CreateStep(string name, FlagHelper flags)
	{
		ScriptStep step = null;
		for (int i = 0; i < ScriptStep.StepNames.Length; i++)
		{
			// The step's index in StepNames selects what ScriptStep.Create builds; an exception
			// during creation or Initialize yields null without any report.
			if (name.Equals(ScriptStep.StepNames[i]))
			{
				try
				{
					step = ScriptStep.Create(i);
					step.Initialize(this, flags);
					return step;
				}
				catch (System.Exception)
				{
					return null;
				}
			}
		}
		System.Console.Error.WriteLine(StringDecoder2.GetString(1580210679) + name + StringDecoder2.GetString(1580210565));
		return null;
	}

	public virtual void VisitAll()
	{
		System.Collections.Generic.IEnumerator<object> enumerator = steps.Values.GetEnumerator();
		while (enumerator.MoveNext())
		{
		}
	}

	public virtual ScriptStep GetLoaded(string name)
	{
		// A name that was never set throws KeyNotFoundException from the dictionary indexer.
		ScriptStep step = (ScriptStep)steps[name];
		if (!step.IsCompleted())
		{
			step.Execute();
		}
		return step;
	}

	public virtual void PrepareAll()
	{
		System.Collections.Generic.IEnumerator<object> enumerator = steps.Values.GetEnumerator();
		while (enumerator.MoveNext())
		{
			ScriptStep step = (ScriptStep)enumerator.Current;
			// Null entries left by failed creation are skipped.
			if (step != null && !step.IsCompleted())
			{
				step.Execute();
			}
		}
	}

	public virtual void Initialize()
	{
	}
}
