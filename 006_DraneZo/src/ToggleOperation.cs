internal sealed class ToggleOperation : CommandBase3
{
	#region Methods

	#region Public
	/// <summary>
	/// Applies style to the specified context.
	/// </summary>
	/// <param name="context">The context.</param>
	public override void Apply(IOutputBuffer context)
	{
		// The context must be an IPdfWriter or the cast throws. A CellWriter's stream must be a
		// CellStream and any other writer's stream a BlockStream. Strict mode is set before the
		// handler is chosen.
		var dictionary = (IPdfWriter)context;

		dictionary.SetStrict(true);

		if (dictionary is CellWriter)
		{
			var td = (CellStream)dictionary.GetStream();
			td.SetHandler(new CellToggleHandler());
		}
		else
		{
			var bs = (BlockStream)dictionary.GetStream();
			bs.SetHandler(new BlockToggleHandler());
		}
	}

	/// <summary>
	/// Gets the name of the property.
	/// </summary>
	/// <returns>The name of the property.</returns>
	[System.Runtime.CompilerServices.SpecialName]
	public override string OperationName()
	{
		return CommandBase3.GetPropertyName(105);
	}

	/// <summary>
	/// Accepts the specified visitor.
	/// </summary>
	/// <param name="visitor">The visitor.</param>
	public override void Execute(Emitter visitor)
	{
		visitor.VisitProperty(105);
	}

	#endregion

	#region Internal

	protected internal override void Initialize(AttributeNode2 painter)
	{
	}

	#endregion

	#endregion
}
