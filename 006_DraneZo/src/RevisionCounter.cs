/*
 * Three integer counters, major, minor and patch, start at 0, 1 and 0 and change only through the
 * public steps. ToVersion reports patch plus one without storing it, so a new counter gives (0, 1,
 * 1).
 */
using System.Diagnostics;

[DebuggerStepThrough]
internal sealed class RevisionCounter
{
    private int major;
    private int minor;
    private int patch;

    public RevisionCounter()
    {
        SetMinor(1);
    }
    public RevisionCounter(RevisionCounter stackPosition)
    {
        SetMajor(stackPosition.GetMajor());
        SetMinor(stackPosition.GetMinor());
        SetPatch(stackPosition.GetPatch());
    }
    internal int GetMajor()
    {
        return major;
    }
    private void SetMajor(int a)
    {
        major = a;
    }
    internal int GetMinor()
    {
        return minor;
    }
    private void SetMinor(int a)
    {
        minor = a;
    }
    internal int GetPatch()
    {
        return patch;
    }
    private void SetPatch(int a)
    {
        patch = a;
    }
    public LayerGrid ToVersion()
    {
        return new LayerGrid(GetMajor(), GetMinor(), GetPatch() + 1);
    }
    public void Advance()
    {
        int lPos = GetMajor();
        SetMajor(lPos + 1);
        lPos = GetPatch();
        SetPatch(lPos + 1);
    }
    /// <summary>
    /// Adds v to major, bumps minor and zeroes patch: (3, 1, 2) with v = 2 becomes (5, 2, 0).
    /// </summary>
    public void AddMajor(int v)
    {
        SetMajor(GetMajor() + v);
        int lRow = GetMinor();
        SetMinor(lRow + 1);
        SetPatch(0);
    }
    /// <summary>
    /// A counter whose patch is already 0 is left untouched.
    /// </summary>
    public void ResetMinorIfPatched()
    {
        if (GetPatch() != 0)
        {
            int lRow = GetMinor();
            SetMinor(lRow + 1);
            SetPatch(0);
        }
    }
}
