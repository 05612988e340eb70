/// <summary>
/// Two shared error descriptors, carrying codes 1 and 2 with their looked-up messages.
/// </summary>
internal static class PresetValues
{
    public static ErrorInfo3 Primary = new ErrorInfo3(1u, StringTable5.Lookup(-844873817));

    public static ErrorInfo3 Secondary = new ErrorInfo3(2u, StringTable5.Lookup(-844875687));
}
