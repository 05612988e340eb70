/// <summary>
/// Builds reports from a path, a page and two numbers that form an IntRange, then passes them to an
/// overridable hook that does nothing in the base class; when log is false, the exception from the
/// report's emqh is thrown instead.
/// </summary>
internal class DiagnosticSink {
    public static readonly DiagnosticSink Default = new DiagnosticSink();
    protected internal virtual void OnBegin() {
    }

    protected virtual void OnReport(Report main) {
    }

    internal void Report(Report main, bool log) {
        if (!log) throw main.emqh();
        OnReport(main);
    }

    protected internal virtual Report CreateReport(string path, int page, int mBx, int mBy, string vName) {
        Report result = new Report(vName, path, page, new IntRange(mBx, mBy));
        return result;
    }

    internal Report CreateAndReport(string path, int page, int mBx, int mBy, string vName, bool log) {
        Report a = CreateReport(path, page, mBx, mBy, vName);
        Report(a, log);
        return a;
    }
}
