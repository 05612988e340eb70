/*
 * Builds a ConfigSection that copies every annotation from the stack's source and pushes it onto
 * the stack.
 */
using System;

[Serializable]
internal sealed class PropertyRecord : CodecSet
{
	private bool initialized;

	public PropertyRecord()
	{
		if (!this.initialized)
		{
			this.initialized = true;
		}
	}

	public override string GetRecordName()
	{
		return StringTable5.Lookup(-845030165);
	}

	public override bool ThrowUnsupported(EvalStack stack)
	{
		// The section is sized to the annotation count, and each entry is keyed by a NamedKey
		// built from the annotation's text; the method always returns true.
		AnnotationSet annotations = stack.__n9ceaa4ac80af10b144b7e2f3().dgzu();
		ConfigSection section = new ConfigSection(annotations.Count, stack.IsBusy());
		foreach (string text in annotations.Keys)
		{
			NamedKey key = new NamedKey(text);
			AttributeBase value = annotations[key.Name()];
			section.SetEntry(key, value);
		}
		stack.Push(section);
		return true;
	}
}
