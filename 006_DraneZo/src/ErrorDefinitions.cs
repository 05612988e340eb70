/// <summary>
/// Four error descriptors with consecutive codes 1501 to 1504, each paired with a message looked up
/// from StringTable5 when the class is first initialized.
/// </summary>
internal static class ErrorDefinitions
{
    public static ErrorInfo3 FirstErrorCode = new ErrorInfo3(1501u, StringTable5.Lookup(-844876797));

    public static ErrorInfo3 SecondErrorCode = new ErrorInfo3(1502u, StringTable5.Lookup(-844876582));

    public static ErrorInfo3 ThirdErrorCode = new ErrorInfo3(1503u, StringTable5.Lookup(-844876639));

    public static ErrorInfo3 FourthErrorCode = new ErrorInfo3(1504u, StringTable5.Lookup(-844876537));
}
