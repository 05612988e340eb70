internal sealed class ResolvedSetting : ModelBase
{
    public ResolvedSetting(string programType, ReportElement programModel)
    {
        ProgramType = programType;
        target = programModel;
        isActive = false;
        key = StringDecoder2.GetString(1580681131);
    }

    private static string FILE_EXTENSION = StringDecoder2.GetString(1580681150);

    /// <summary>
    /// One program type takes its value from the element's markup and stops; any other type becomes
    /// the value only when its name is on the built-in list.
    /// </summary>
    public override void RunProgram()
    {
        if (ProgramType.Equals(StringDecoder2.GetString(1580722336)))
        {
            instances = MarkupLoader.GetPropertyText(target.context, StringDecoder2.GetString(1580680324));
            return;
        }

        // The name is wrapped in the separator on both sides, so it must match a whole list entry,
        // not part of a longer one.
        if (UtilityHelpers.Contains(FILE_EXTENSION, StringDecoder2.GetString(1580709144) + ProgramType + StringDecoder2.GetString(1580709144), true))
        {
            instances = ProgramType;
        }
    }

    public override void __nf63639a1497252807e5ada94(ReportElement programModel)
    {

    }

    /// <summary>
    /// Uses the same whole-entry test as RunProgram.
    /// </summary>
    public static bool IsMarked(string fileExtension)
    {
        string targetExtension = FILE_EXTENSION;
        string separator = StringDecoder2.GetString(1580709144);

        return UtilityHelpers.Contains(targetExtension, separator + fileExtension + StringDecoder2.GetString(1580709144), true);
    }
}
