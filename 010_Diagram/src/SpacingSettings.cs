/// <summary>
/// Holds a set of spacing values.
/// </summary>
internal sealed class SpacingSettings : System.IEquatable<SpacingSettings>
{
    /// <summary>
    /// Starting values used by every new instance and by the shared default.
    /// </summary>
    private int topMargin = 0xFF;
    private int leftMargin = 0xC;
    private int rightMargin = 0x60;
    private int bottomMargin = 0xA;
    private int gutter = 0x4;

    /// <summary>
    /// Initializes a new instance of the <see cref="SpacingSettings" /> class.
    /// </summary>
    public SpacingSettings()
    {
    }

    /// <summary>
    /// Shared default instance; its setters are public, so a change made through it reaches every
    /// caller of GetDefault.
    /// </summary>
    private static readonly SpacingSettings DefaultInstance = new SpacingSettings();

    /// <summary>
    /// Gets or sets the top margin.
    /// </summary>
    public int TopMargin
    {
        get { return topMargin; }
        set { topMargin = value; }
    }

    /// <summary>
    /// Gets or sets the left margin.
    /// </summary>
    public int LeftMargin
    {
        get { return leftMargin; }
        set { leftMargin = value; }
    }

    /// <summary>
    /// Gets or sets the right margin.
    /// </summary>
    public int RightMargin
    {
        get { return rightMargin; }
        set { rightMargin = value; }
    }

    /// <summary>
    /// Gets or sets the bottom margin.
    /// </summary>
    public int BottomMargin
    {
        get { return bottomMargin; }
        set { bottomMargin = value; }
    }

    /// <summary>
    /// Gets or sets the gutter.
    /// </summary>
    public int Gutter
    {
        get { return gutter; }
        set { gutter = value; }
    }

    /// <summary>
    /// Gets the shared default instance.
    /// </summary>
    /// <returns>Returns the default settings.</returns>
    public static SpacingSettings GetDefault()
    {
        return DefaultInstance;
    }

    public override bool Equals(object obj)
    {
        return AreEqual(this, obj as SpacingSettings);
    }

    public bool Equals(SpacingSettings obj)
    {
        return AreEqual(this, obj);
    }

    /// <summary>
    /// True when both are the same reference, including both null; false when only one is null;
    /// otherwise all five values are compared.
    /// </summary>
    public static bool AreEqual(SpacingSettings obj1, SpacingSettings obj2)
    {
        if ((object)obj1 == (object)obj2)
            return true;
        if (obj1 == null || obj2 == null)
            return false;
        return
            obj1.TopMargin == obj2.TopMargin &&
            obj1.LeftMargin == obj2.LeftMargin &&
            obj1.RightMargin == obj2.RightMargin &&
            obj1.BottomMargin == obj2.BottomMargin &&
            obj1.Gutter == obj2.Gutter;
    }

    /// <summary>
    /// Uses the same five values as AreEqual, so settings that are equal always give the same hash.
    /// </summary>
    public override int GetHashCode()
    {
        return ((((((-8832819 + this.TopMargin.GetHashCode()) * -1521134295) + LeftMargin.GetHashCode()) * -1521134295 + RightMargin.GetHashCode()) * -1521134295) + BottomMargin.GetHashCode()) * -1521134295 + Gutter.GetHashCode();
    }
}
