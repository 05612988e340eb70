internal sealed class ProcessingContext2 : BuilderBase, IPlaybackSource
{
	private ObjectFactory5 _position;
	private ItemCollection4 _driver;

	public ProcessingContext2()
	{
		SetDriver(new ItemCollection4());
		SetPosition(new ObjectFactory5());
	}

	[System.Runtime.CompilerServices.SpecialName]
	public ObjectFactory5 GetPosition()
	{
		return _position;
	}

	/// <summary>
	///     Sets the position.
	/// </summary>
	/// <param name="position">The position.</param>
	[System.Runtime.CompilerServices.SpecialName]
	public void SetPosition(ObjectFactory5 position)
	{
		// Null is rejected so GetPosition never returns null after construction.
		if (position == null)
			throw new System.NotSupportedException();
		_position = position;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public ItemCollection4 GetDriver()
	{
		return _driver;
	}

	private void SetDriver(ItemCollection4 driver)
	{
		_driver = driver;
	}
}
