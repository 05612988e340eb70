internal static class EpfExtensions
{
    public static FlagSet3 CloneWithoutFlag(this FlagSet3 flags)
    {
        // Copies the first and third flags and always clears the last.
        return new FlagSet3(flags.IsFirstFlag(), flags.IsThirdFlag(), false);
    }
}
