/// <summary>
/// Extends IRenderTarget3 to log IOExceptions and integer codes against a sender object.
/// </summary>
internal interface IExceptionSink : IRenderTarget3

{
	void LogIOError(object sender, System.IO.IOException exception);

	void LogCode(object sender, int code);

}
