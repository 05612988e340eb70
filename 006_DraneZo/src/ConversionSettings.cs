/*
 * Stores the options for a conversion run: strict mode, a logger, a list that collects exceptions,
 * an error cap, verbosity, a path array and a continue-on-error flag. Most members are plain
 * get/set pairs, and several are virtual so subclasses can override them. The constructors only
 * choose which of strict mode and logger to set.
 */
using System;

internal class ConversionSettings
{
    private bool strictMode;

    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private SizeWrapper logger;
    /// <summary>
    /// The list is created once and GetErrors returns this same instance, so callers add to and
    /// read one shared collection.
    /// </summary>
    private System.Collections.Generic.List<System.Exception> errors = new System.Collections.Generic.List<System.Exception>();
    /// <summary>
    /// Defaults to 100, the highest value SetMaxErrors accepts.
    /// </summary>
    private int maxErrors = 100;
    private bool verbose = true;
    private String[] paths;
    private bool continueOnError;

    public ConversionSettings() { }
    public ConversionSettings(bool strictMode) { this.strictMode = strictMode; }
    public ConversionSettings(SizeWrapper logger) { this.SetLogger(logger); }
    public ConversionSettings(bool strictMode, SizeWrapper logger) { this.strictMode = strictMode; this.SetLogger(logger); }
    public virtual bool GetStrictMode() { return this.strictMode; }
    public virtual void SetStrictMode(bool flag) { this.strictMode = flag; }

    public SizeWrapper GetLogger() { return this.logger; }
    public void SetLogger(SizeWrapper value) { this.logger = value; }

    public virtual System.Collections.Generic.IList<System.Exception> GetErrors() { return this.errors; }
    public virtual bool GetContinueOnError() { return this.continueOnError; }
    public virtual void SetContinueOnError(bool flag) { this.continueOnError = flag; }
    public virtual bool GetVerbose() { return this.verbose; }
    public virtual void SetVerbose(bool flag) { this.verbose = flag; }

    public String[] GetPaths() { return this.paths; }
    public void SetPaths(String[] value) { this.paths = value; }

    public int GetMaxErrors()
    {
        return this.maxErrors;
    }

    public void SetMaxErrors(int value)
    {
        // The accepted range is 0 to 100 inclusive; for example, 101 or -1 throws and leaves the
        // current cap unchanged.
        if (value < 0 || value > 100)
        {
            throw new ArgumentException(StringDecoder2.GetString(1581225089));
        }
        this.maxErrors = value;
    }

    internal virtual bool IsSupported()
    {
        // The base class reports no support; a subclass may override this.
        return false;
    }
    internal virtual void __nbc8e2b80bac65dabf1c9b422(bool flag)
    {
    }
}
