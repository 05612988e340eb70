using System.Collections.Generic;
using System.Globalization;

/// <summary>
/// Diagnostics messages builder
/// </summary>
internal sealed class DiagnosticLog
{
    /// <summary>
    /// Diagnostics start disabled, so AppendLine drops messages until Reset is called.
    /// </summary>
    readonly List<string> diagInfos;
    private bool diagnosticsEnabled;

    /// <summary>
    /// Constructor
    /// </summary>
    public DiagnosticLog()
    {
        this.diagInfos = new List<string>();
    }

    /// <summary>
    /// Gets Diagnostics flag state
    /// </summary>
    internal bool IsEnabled()
    {
        return this.diagnosticsEnabled;
    }

    /// <summary>
    /// Sets Diagnostics flag state
    /// </summary>
    /// <param name="value">Diagnostics flag state</param>
    private void SetDiagnosticsEnabled(bool value)
    {
        this.diagnosticsEnabled = value;
    }

    /// <summary>
    /// Enables Diagnostics
    /// </summary>
    internal void Reset()
    {
        // Enabling always clears earlier messages.
        this.SetDiagnosticsEnabled(true);
        this.diagInfos.Clear();
    }

    /// <summary>
    /// Disables Diagnostics
    /// </summary>
    internal void Disable()
    {
        // Disabling keeps collected messages, so HasEntries can still return true afterwards.
        this.SetDiagnosticsEnabled(false);
    }

    /// <summary>
    /// Returns true if there are diagnostics messages available
    /// </summary>
    internal bool HasEntries()
    {
        return this.diagInfos.Count > 0;
    }

    /// <summary>
    /// Adds new message to the collection
    /// </summary>
    /// <param name="position">Message context</param>
    /// <param name="message">Message data</param>
    internal void AppendLine(string position, string message)
    {
        if (!this.IsEnabled())
            return;

        // Each entry is "position:message" ending in CRLF, formatted with the invariant culture.
        this.diagInfos.Add(string.Format(CultureInfo.InvariantCulture, "{0}:{1}\r\n", position, message));
    }
}
