/// <summary>
/// Extends xlz with callbacks for IOException errors and for integer error codes, each given the
/// sender.
/// </summary>
internal interface IErrorHandler : xlz
{
	void OnIOError(object sender, System.IO.IOException exception);

	void OnErrorCode(object sender, int code);
}
