/// <summary>
/// OperationName and Execute both use code 73 and must stay in step. Initialize does nothing.
/// </summary>
internal sealed class NopOperation : CommandBase3
{
	#region Methods

	#region Public

	/// <summary>
	/// Gets the name of the property.
	/// </summary>
	/// <returns>The name of the property.</returns>
	[System.Runtime.CompilerServices.SpecialName]
	public override string OperationName()
	{
		return GetPropertyName(73);
	}

	/// <summary>
	/// Accepts the specified visitor.
	/// </summary>
	/// <param name="visitor">The visitor.</param>
	public override void Execute(Emitter visitor)
	{
		visitor.VisitProperty(73);
	}

	#endregion

	#region Internal

	protected internal override void Initialize(AttributeNode2 painter)
	{
	}

	#endregion

	#endregion
}
