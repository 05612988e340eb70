internal sealed class ErrorInfo3
{
	private uint id;

	private string description;

	public ErrorInfo3(uint id, string description)
	{
		this.id = id;
		this.description = description;
	}

	public uint GetCode()
	{
		return this.id;
	}

	public string GetMessage()
	{
		return this.description;
	}

	/// <summary>
	/// The description is a composite format string. A placeholder index past the array length
	/// throws FormatException.
	/// </summary>
	public static ErrorInfo3 Create(uint id, string description, object[] array)
	{
		return new ErrorInfo3(id, string.Format(description, array));
	}

	/// <summary>
	/// Returns a new instance with the same code. The given instance is left unchanged.
	/// </summary>
	public static ErrorInfo3 Create(ErrorInfo3 errorInfo, object[] args)
	{
		return new ErrorInfo3(errorInfo.GetCode(), string.Format(errorInfo.GetMessage(), args));
	}
}
