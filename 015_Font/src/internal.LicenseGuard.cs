/// <summary>
/// Always throws LicenseRestrictionException, whose message is the formatter's format string filled
/// in with args.
/// </summary>
internal static class LicenseGuard
{
    public static void ThrowRestrictionError(MessageFormatter formatter, object[] args)
    {
        throw new Aspose.Font.Exceptions.LicenseRestrictionException(string.Format(formatter.GetFormat(), args));
    }
}
