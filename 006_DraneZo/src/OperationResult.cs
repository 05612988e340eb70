/// <summary>
/// Carries a success flag, a message and an exception; the shared Success instance has an empty
/// message and no exception.
/// </summary>
internal class OperationResult
{
    private bool succeeded;

    private string message;

    private System.Exception exception;

    public OperationResult(string message, bool succeeded)
    {
        this.SetMessage(message);
        this.SetSucceeded(succeeded);
        // An exception is built from the message even when succeeded is true, so GetException
        // returns a non-null value for both outcomes of this constructor.
        this.SetException(new System.Exception(message));
    }

    public OperationResult(System.Exception exception)
    {
        this.SetException(exception);
        // The message is read from the exception, so a null exception is stored first and then
        // throws NullReferenceException here.
        this.SetMessage(exception.Message);
        this.SetSucceeded(false);
    }

    private OperationResult()
    {
        this.SetMessage(string.Empty);
        this.SetSucceeded(true);
    }

    /// <summary>
    /// One instance shared by every caller; SetMessage is public, so changing this message changes
    /// it for all of them.
    /// </summary>
    public static readonly OperationResult Success = new OperationResult();

    public bool IsSucceeded()
    {
        return this.succeeded;
    }

    protected void SetSucceeded(bool value)
    {
        this.succeeded = value;
    }

    public string GetMessage()
    {
        return this.message;
    }

    public void SetMessage(string value)
    {
        this.message = value;
    }

    public System.Exception GetException()
    {
        return this.exception;
    }

    private void SetException(System.Exception value)
    {
        this.exception = value;
    }
}
