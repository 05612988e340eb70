internal abstract class DetailedException : ProcessingException
{
	private readonly string message;

	private string detail;

	protected DetailedException(string detail, string message)
	{
		SetDetail(detail);
		this.message = message;
	}

	public string GetDetail()
	{
		return detail;
	}

	private void SetDetail(string value)
	{
		detail = value;
	}

	/// <summary>
	/// Returns the message given to the constructor instead of the base exception's.
	/// </summary>
	public override string Message => message;
}
