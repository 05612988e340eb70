using System;

/// <summary>
/// Creates sessions through the registered factory.
/// </summary>
internal static class SessionFactory2
{
    /// <summary>
    /// Creates a session for the specified document.
    /// </summary>
    /// <param name="document">The document.</param>
    /// <param name="section">The section.</param>
    /// <param name="pair">The pair.</param>
    /// <returns>System.IDisposable.</returns>
    public static System.IDisposable CreateSession(DomDocument document, ReportSection2 section, Pair2<ITimedValue, FilterContext> pair)
    {
        // The factory is looked up by its delegate type with int as the key, so a session can only
        // be created after a matching delegate has been registered there.
        return TypeRegistry7<System.Func<DomDocument, ReportSection2, Pair2<ITimedValue, FilterContext>, System.IDisposable>>.Get<int>().Invoke(
            document,
            section,
            pair);
    }
}
