/*
 * Reads a string from the evaluation source and pushes an EmptyValue2 for null, otherwise a
 * NamedKey of the string plus a fixed suffix; it always succeeds.
 */
using System;

[Serializable]
internal sealed class StringValueRule : ProviderRegistry
{
    public override string GetName()
    {
        return StringTable5.Lookup(-845033036);
    }

    public override bool Execute(EvalStack state)
    {
		string fc = state.GetSource().ReadString();

		if (fc == null)
		{
			state.Push(new EmptyValue2());
		}
		else
		{
			state.Push(new NamedKey(fc + StringTable5.Lookup(-845032888)));
		}

        return true;
    }
}
