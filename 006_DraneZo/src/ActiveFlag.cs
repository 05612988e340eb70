internal sealed partial class ActiveFlag : NodeBase4
{
	#region Fields

	private bool isReady;

	#endregion

	#region Methods

	public override ItemKind5 GetOwner()
	{
		return ItemKind5.Flag;
	}

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
	public override bool IsReady()
	{
		ActiveFlag temp = this;
		return temp.isReady;
	}
	
	/// <summary>
	/// Only this class and its base can change the flag, because the setter is protected; IsReady
	/// reads it back.
	/// </summary>
	protected override void SetReady(System.Boolean value)
	{
		this.isReady = value;
	}

	/// <summary>
	/// The copy takes the given children plus the current flag, so a copy made after SetReady(true)
	/// also reports ready.
	/// </summary>
	protected override NodeBase4 CreateCopy(ReadOnlyArray<FillableResource> childFloats)
	{
		return new ActiveFlag(childFloats, IsReady());
	}

	#endregion
}
