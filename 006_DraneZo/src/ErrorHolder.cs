/// <summary>
/// Mutable holder for a single ApiException, null until one is assigned.
/// </summary>
internal sealed class ErrorHolder
{
	public ApiException Error
	{
		get
		{
			return this.error;
		}
		set
		{
			this.error = value;
		}
	}

	private ApiException error;
}
