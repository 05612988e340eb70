namespace DraneZo.AI;

/// <summary>
/// Wraps raw file content; T is chosen by the caller, for example a string or a byte array.
/// </summary>
public class FileContentResponse<T> : BaseResponse
{
	private T content;

	/// <summary>
	/// Gets or sets the content of the file.
	/// 
	/// </summary>
	public T Content
	{
		get
		{
			return content;
		}
		set
		{
			content = value;
		}
	}
}
