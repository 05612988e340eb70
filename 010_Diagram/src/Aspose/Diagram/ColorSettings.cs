/*
 * Holds one indexed set of seven colors plus a flag, with each get/set pair written as two
 * overloads of one name. On construction it wraps itself in a ColorSettingsNode, so it can sit in
 * a ParentContext tree under the given parent, labelled by GetLabel. IsEmpty reports whether
 * nothing has been set and ignores the flag.
 */
using System.Drawing;

namespace Aspose.Diagram;

internal sealed class ColorSettings
{
    /// <summary>
    /// A tree node whose label comes from the settings object it belongs to; the one-argument
    /// constructor makes a node with no parent.
    /// </summary>
    internal sealed class ColorSettingsNode : ParentContext
    {
        private ColorSettings owner;

        internal ColorSettingsNode(ColorSettings settings, ParentContext parent)
            : base(settings.GetLabel(), parent)
        {
            owner = settings;
        }

        internal ColorSettingsNode(ColorSettings settings)
            : this(settings, null)
        {
        }
    }

    private ParentContext parentNode;

    private int index;

    private bool flagged;

    private Color firstColor;

    private Color secondColor;

    private Color thirdColor;

    private Color fourthColor;

    private Color fifthColor;

    private Color sixthColor;

    private Color seventhColor;

    internal ColorSettings(ParentContext parent)
    {
        // Passing this before the fields are set works here because GetLabel reads only the string
        // table.
        parentNode = new ColorSettingsNode(this, parent);
    }

    public int Index()
    {
        return index;
    }

    public void Index(int value)
    {
        index = value;
    }

    public Color FirstColor()
    {
        return firstColor;
    }

    public void FirstColor(Color value)
    {
        firstColor = value;
    }

    public Color SecondColor()
    {
        return secondColor;
    }

    public void SecondColor(Color value)
    {
        secondColor = value;
    }

    public Color ThirdColor()
    {
        return thirdColor;
    }

    public void ThirdColor(Color value)
    {
        thirdColor = value;
    }

    public Color FourthColor()
    {
        return fourthColor;
    }

    public void FourthColor(Color value)
    {
        fourthColor = value;
    }

    public Color FifthColor()
    {
        return fifthColor;
    }

    public void FifthColor(Color value)
    {
        fifthColor = value;
    }

    public Color SixthColor()
    {
        return sixthColor;
    }

    public void SixthColor(Color value)
    {
        sixthColor = value;
    }

    public Color SeventhColor()
    {
        return seventhColor;
    }

    public void SeventhColor(Color value)
    {
        seventhColor = value;
    }

    /// <summary>
    /// True only when index is 0 and each of the seven colors equals Color.Empty; flagged is not
    /// checked. Color equality compares more than the ARGB value, so Color.FromArgb(0, 0, 0, 0) is
    /// not Color.Empty and counts as set.
    /// </summary>
    internal bool IsEmpty()
    {
        if (index == 0 && firstColor == Color.Empty && secondColor == Color.Empty && thirdColor == Color.Empty && fourthColor == Color.Empty && fifthColor == Color.Empty && sixthColor == Color.Empty)
        {
            return seventhColor == Color.Empty;
        }
        return false;
    }

    internal bool IsFlagged()
    {
        return flagged;
    }

    internal void SetFlagged(bool value)
    {
        flagged = value;
    }

    internal ParentContext ParentNode()
    {
        return parentNode;
    }

    internal string GetLabel()
    {
        return StringTable.GetString2(-231282984);
    }
}
