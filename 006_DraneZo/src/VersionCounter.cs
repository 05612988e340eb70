/*
 * Tracks major, minor and build numbers that start at 0, 1 and 0 and change only through the
 * methods below. DebuggerStepThrough makes the debugger step over this code.
 */
using System.Diagnostics;
[DebuggerStepThrough]
sealed class VersionCounter
{
    private int major;
    private int minor;
    private int build;
    public VersionCounter()
    {
        SetMinor(1);
    }
    public VersionCounter(VersionCounter other)
    {
        SetMajor(other.GetMajor());
        SetMinor(other.GetMinor());
        SetBuild(other.GetBuild());
    }
    internal int GetMajor()
    {
        {
            return major;
        }
    }

    private void SetMajor(int value)
    {
        major = value;
    }

    internal int GetMinor()
    {
        {
            return minor;
        }
    }

    private void SetMinor(int value)
    {
        minor = value;
    }

    internal int GetBuild()
    {
        {
            return build;
        }
    }

    private void SetBuild(int value)
    {
        build = value;
    }

    /// <summary>
    /// Reports the build one ahead without changing state, so a fresh counter gives (0, 1, 1).
    /// </summary>
    public Triplet ToVersion()
    {
        int currentMajor = GetMajor();
        int currentMinor = GetMinor();
        return new Triplet(currentMajor, currentMinor, GetBuild() + 1);
    }
    public void Increment()
    {
        // Major and build both go up by one while minor stays the same, so (0, 1, 0) becomes (1,
        // 1, 1).
        int value = GetMajor();
        SetMajor(value + 1);
        value = GetBuild();
        SetBuild(value + 1);
    }
    public void AddMajor(int amount)
    {
        // Minor rises by one and build resets whatever the amount, so (1, 1, 3) with amount 2
        // becomes (3, 2, 0).
        SetMajor(GetMajor() + amount);
        int currentMinor = GetMinor();
        SetMinor(currentMinor + 1);
        SetBuild(0);
    }
    public void CarryMinor()
    {
        // A zero build leaves the counter unchanged.
        if (GetBuild() != 0)
        {
            int value = GetMinor();
            SetMinor(value + 1);
            SetBuild(0);
        }
    }
}
