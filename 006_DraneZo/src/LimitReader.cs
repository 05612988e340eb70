/// <summary>
/// Each method passes a fixed string identifier and no arguments through ResourceLoader7's invoker
/// and context, then casts the result to long or Bounds2. A result of another type makes that cast
/// throw.
/// </summary>
internal static class LimitReader {
    public static long ReadFirstCount() {
        return (long)ResourceLoader7.GetInvoker().Invoke(ResourceLoader7.GetContext(), "9l4W\\Ci+'t", null);
    }

    public static long ReadSecondCount() {
        return (long)ResourceLoader7.GetInvoker().Invoke(ResourceLoader7.GetContext(), "!,ZIdCi+'t", null);
    }

    public static long ReadThirdCount() {
        return (long)ResourceLoader7.GetInvoker().Invoke(ResourceLoader7.GetContext(), "dqri8Ci+'t", null);
    }

    public static Bounds2 ReadHandle() {
        return (Bounds2)ResourceLoader7.GetInvoker().Invoke(ResourceLoader7.GetContext(), "!,ZIdCi+'r", null);
    }
}
