/// <summary>
/// Error codes 4001 to 4011 for page rasterizing, each with a fixed message.
/// </summary>
internal sealed class ErrorCodes2
{
    /// <summary>
    /// The drawing mode is not configured.
    /// </summary>
    public static ErrorInfo5 Code4001 = new ErrorInfo5(4001, "There is no drawing mode configured.");

    /// <summary>
    /// PDF file is not configured.
    /// </summary>
    public static ErrorInfo5 Code4002 = new ErrorInfo5(4002, "There is no PDF file configured.");

    /// <summary>
    /// Cannot process the page, because the page number is outside range.
    /// </summary>
    public static ErrorInfo5 Code4003 = new ErrorInfo5(4003, "Cannot process the page, because the page number is outside range.");

    /// <summary>
    /// Cannot process the page, because the resolution is negative.
    /// </summary>
    public static ErrorInfo5 Code4004 = new ErrorInfo5(4004, "Cannot set resolution less than zero.");

    /// <summary>
    /// Output folder is not configured.
    /// </summary>
    public static ErrorInfo5 Code4005 = new ErrorInfo5(4005, "There is no output path configured.");

    /// <summary>
    /// Output collector is not configured.
    /// </summary>
    public static ErrorInfo5 Code4006 = new ErrorInfo5(4006, "No consumer has been set for rasterized images.");

    /// <summary>
    /// Can't open source PDF file. Probably it is encrypted.
    /// </summary>
    public static ErrorInfo5 Code4007 = new ErrorInfo5(4007, "Can't open source PDF file. Probably it is encrypted.");

    /// <summary>
    /// Can't open source PDF file. Probably it is corrupted or has unsupported format.
    /// </summary>
    public static ErrorInfo5 Code4008 = new ErrorInfo5(4008, "Can't open source PDF file. Probably it is corrupted or has unsupported format.");

    /// <summary>
    /// The source file does not exist.
    /// </summary>
    public static ErrorInfo5 Code4009 = new ErrorInfo5(4009, "The source file does not exist.");

    /// <summary>
    /// Invalid attempt to read at position which is out of bounds of page count.
    /// </summary>
    public static ErrorInfo5 Code4010 = new ErrorInfo5(4010, "Specified page does not exist.");

    /// <summary>
    /// Can't store result of conversion.
    /// </summary>
    public static ErrorInfo5 Code4011 = new ErrorInfo5(4011, "Can't store result of conversion.");
}
