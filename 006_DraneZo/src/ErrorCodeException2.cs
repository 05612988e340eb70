/*
 * A PdfException carrying an integer error code, set by the constructor and changeable afterwards
 * through SetErrorCode.
 */
#pragma warning disable

internal sealed class ErrorCodeException2 : DraneZo.PdfException
{
    private int errorCode;

    public ErrorCodeException2(int errorCode, string message) : base(message)
    {
        this.errorCode = errorCode;
    }

    public int GetErrorCode()
    {
        return this.errorCode;
    }

    public void SetErrorCode(int errorCode)
    {
        this.errorCode = errorCode;
    }
}
