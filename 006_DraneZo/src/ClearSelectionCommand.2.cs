using System;

[Serializable]
internal sealed class ClearSelectionCommand : klm
{ 
	/// <inheritdoc />
	public override string GetCommandName() => "resetcounters";

	/// <inheritdoc />
	public override bool Execute(uib context)
	{
        // Always reports success after passing a new khg to jks.crsz.
        jks.crsz(context, new khg());
        return true;
    }
}
