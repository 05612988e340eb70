/// <summary>
/// Record whose only setup is setting the inherited syh field to 0xFC.
/// </summary>
internal sealed class DeclaredSizeField : RecordBase
{

	#region Constructor
	
	internal DeclaredSizeField()
	{
		this.syh = 0xFC;
	}

	#endregion Constructor
	
}
