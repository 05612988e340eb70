internal sealed class IndexedStyle : AttributeBase
{
	#region Fields

	private StyleKind style;

	#endregion

	#region Constructors

	/// <summary>
	/// Init the instance.
	/// </summary>
	public IndexedStyle()
	{
		InitializeValues();
	}

	#endregion

	#region Private Methods

	/// <summary>
	/// Sets the values of the instance
	/// </summary>
	private void InitializeValues()
	{
		style = StyleKind.None;
	}

	#endregion

	#region Public Methods and Operators

	/// <summary>
	/// Gets the name of the property.
	/// </summary>
	/// <returns>The name of the property.</returns>
	[System.Runtime.CompilerServices.SpecialName]
	public override string OperationName()
	{
		return StringTable2.GetString2(2121776653);
	}

	/// <summary>
	/// Gets the style.
	/// </summary>
	public StyleKind GetStyle()
	{
		return style;
	}

	/// <summary>
	/// Sets the style.
	/// </summary>
	public void SetStyle(StyleKind compression)
	{
		style = compression;
	}

	/// <summary>
	/// Parses the style from the given string data.
	/// </summary>
	public override int Parse(string data)
	{
		//Checks whether parameter value is passed.
		if (data.Length > 2)
		{
			// Only the third character is read, after a two-character prefix, so only styles 0 to
			// 9 can be set, e.g. "xx3" gives style 3. A non-digit makes int.Parse throw. Data of
			// two characters or fewer leaves the style unchanged.
			char t = data[2];
			int bmpCompression = int.Parse(t.ToString());
			style = (StyleKind)bmpCompression;
		}

		return 0;
	}

	/// <summary>
	/// Realize visit on the specified context.
	/// </summary>
	/// <param name="context">The context.</param>
	public override void Apply(IOutputBuffer context)
	{
		context.GetHeader().DrawImage(true, this.style);
	}

	/// <summary>
	/// Returns a <see cref="System.String"/> that represents this instance.
	/// </summary>
	/// <returns>
	///   A <see cref="System.String"/> that represents this instance.
	/// </returns>
	public override string ToString()
	{
		// Writes the prefix, the style as its integer value, then a terminator.
		return StringTable2.GetString2(2121776653) + ((int)style).ToString() + StringTable2.GetString2(2122316243);
	}

	#endregion
}
