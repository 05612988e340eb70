/*
 * Decides whether a name passes, in one of two modes. In default mode every name passes unless it
 * is denied. Any Allow or AllowAll call switches to list mode, where only allowed names pass.
 * Allow and Deny keep each name in at most one set, and Clear or SetUseDefaults(true) empties both
 * sets and restores default mode.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[Scope(ElementKind.Class)]
internal sealed class NameFilter2
{
    private readonly System.Collections.Generic.HashSet<string> allowed = new System.Collections.Generic.HashSet<string>();
    private readonly System.Collections.Generic.HashSet<string> denied = new System.Collections.Generic.HashSet<string>();
    private bool useDefaults = true;
    public NameFilter2()
    {
        this.SetUseDefaults(true);
    }

    public bool UsesDefaults() { return this.useDefaults; }

    /// <summary>
    /// Passing false only changes the mode and keeps both sets, so with an empty allowed set every
    /// name is then rejected.
    /// </summary>
    public void SetUseDefaults(bool reset)
    {
        this.useDefaults = reset;
        if (reset)
        {
            this.allowed.Clear();
            this.denied.Clear();
        }
    }

    /// <summary>
    /// Both getters return the live sets, so changes made through them directly affect IsAllowed.
    /// </summary>
    public System.Collections.Generic.ISet<string> GetAllowed() { return this.allowed; }
    public System.Collections.Generic.ISet<string> GetDenied() { return this.denied; }

    public void Allow(string str)
    {
        if (str == null) { throw new System.ArgumentNullException(StringDecoder2.GetString(1580290477)); }

        if (str == string.Empty) { throw new System.ArgumentException(StringDecoder2.GetString(1580290470), StringDecoder2.GetString(1580290140)); }

        this.useDefaults = false;
        this.allowed.Add(str);
        this.denied.Remove(str);
    }

    /// <summary>
    /// The mode switches even for an empty sequence. A null or empty item throws from Allow after
    /// earlier items have already been added.
    /// </summary>
    public void AllowAll(System.Collections.Generic.IEnumerable<string> names)
    {
        string strEntry = default;
        if (names == null) { throw new System.ArgumentNullException(StringDecoder2.GetString(1580290129)); }

        this.useDefaults = false;
        foreach (string item in names)
        {
            strEntry = item;
            this.Allow(strEntry);
        }
    }

    /// <summary>
    /// Unlike Allow, Deny leaves the mode unchanged, so in list mode it only removes the name from
    /// the allowed set.
    /// </summary>
    public void Deny(string str)
    {
        if (str == null) { throw new System.ArgumentNullException(StringDecoder2.GetString(1580290154)); }

        if (str == string.Empty) { throw new System.ArgumentException(StringDecoder2.GetString(1580290470), StringDecoder2.GetString(1580290175)); }

        this.denied.Add(str);
        this.allowed.Remove(str);
    }

    public void DenyAll(System.Collections.Generic.IEnumerable<string> names)
    {
        string strEntry = default;
        if (names == null) { throw new System.ArgumentNullException(StringDecoder2.GetString(1580290160)); }

        foreach (string item in names)
        {
            strEntry = item;
            this.Deny(strEntry);
        }
    }

    public void Clear()
    {
        this.useDefaults = true;
        this.allowed.Clear();
        this.denied.Clear();
    }

    /// <summary>
    /// Example: Deny("a") alone makes "a" fail and "b" pass. A later Allow("b") makes only "b"
    /// pass.
    /// </summary>
    public bool IsAllowed(string strCaller)
    {
        if (strCaller == null) { throw new System.ArgumentNullException(StringDecoder2.GetString(1580290053)); }

        if (this.useDefaults) { return !this.denied.Contains(strCaller); }

        return this.allowed.Contains(strCaller);
    }
}
