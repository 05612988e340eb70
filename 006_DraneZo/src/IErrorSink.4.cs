/// <summary>
/// Extends qhe to receive either an IOException or an int code, each with a sender object.
/// </summary>
internal interface IErrorSink : qhe
{
	void HandleError(object p0, System.IO.IOException p1);

	void HandleCode(object p0, int p1);
}
