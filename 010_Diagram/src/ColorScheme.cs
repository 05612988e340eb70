/*
 * Keeps a scheme of thirteen colors with a title, an index and a Guid key, plus an items
 * collection that hangs under the scheme's own parent node. The constructor wraps the given parent
 * context in a SchemeNode named by DefaultName and then builds the items from that node, so the
 * scheme and its items share one parent chain. IsEmpty reports whether every plain field still
 * holds its default.
 */
using Aspose.Diagram;

using System;
using System.Drawing;

internal sealed class ColorScheme {
    private static ColorScheme cache;

    private ParentContext parent;

    private string title;

    private int index;

    private Guid key;

    /// <summary>
    /// The thirteen colors start as Color.Empty until set, and IsEmpty compares each of them
    /// against that value.
    /// </summary>
    private Color primaryColor;

    private Color secondaryColor;

    private Color thirdColor;

    private Color fourthColor;

    private Color fifthColor;

    private Color sixthColor;

    private Color seventhColor;

    private Color eighthColor;

    private Color ninthColor;

    private Color tenthColor;

    private Color eleventhColor;

    private Color twelfthColor;

    private Color thirteenthColor;

    /// <summary>
    /// Created once in the constructor, and no setter exists, so Items always returns this same
    /// instance.
    /// </summary>
    private cqs items;

    internal ColorScheme(ParentContext parentContext) {
        // The SchemeNode must exist before the items are built, because cqs receives GetParent(),
        // which returns this node.
        this.parent = new ColorScheme.SchemeNode(this, parentContext);
        this.items = new cqs(this.GetParent());
    }

    public string Title() {
        return this.title;
    }

    public void SetTitle(string value) {
        this.title = value;
    }

    public int Index() {
        return this.index;
    }

    public void SetIndex(int value) {
        this.index = value;
    }

    public Guid Key() {
        return this.key;
    }

    public void SetKey(Guid value) {
        this.key = value;
    }

    public Color PrimaryColor() {
        return this.primaryColor;
    }

    public void SetPrimaryColor(Color value) {
        this.primaryColor = value;
    }

    public Color SecondaryColor() {
        return this.secondaryColor;
    }

    public void SetSecondaryColor(Color value) {
        this.secondaryColor = value;
    }

    public Color ThirdColor() {
        return this.thirdColor;
    }

    public void SetThirdColor(Color value) {
        this.thirdColor = value;
    }

    public Color FourthColor() {
        return this.fourthColor;
    }

    public void SetFourthColor(Color value) {
        this.fourthColor = value;
    }

    public Color FifthColor() {
        return this.fifthColor;
    }

    public void SetFifthColor(Color value) {
        this.fifthColor = value;
    }

    public Color SixthColor() {
        return this.sixthColor;
    }

    public void SetSixthColor(Color value) {
        this.sixthColor = value;
    }

    public Color SeventhColor() {
        return this.seventhColor;
    }

    public void SetSeventhColor(Color value) {
        this.seventhColor = value;
    }

    public Color EighthColor() {
        return this.eighthColor;
    }

    public void SetEighthColor(Color value) {
        this.eighthColor = value;
    }

    public Color NinthColor() {
        return this.ninthColor;
    }

    public void SetNinthColor(Color value) {
        this.ninthColor = value;
    }

    public Color TenthColor() {
        return this.tenthColor;
    }

    public void SetTenthColor(Color value) {
        this.tenthColor = value;
    }

    public Color EleventhColor() {
        return this.eleventhColor;
    }

    public void SetEleventhColor(Color value) {
        this.eleventhColor = value;
    }

    public Color TwelfthColor() {
        return this.twelfthColor;
    }

    public void SetTwelfthColor(Color value) {
        this.twelfthColor = value;
    }

    public Color ThirteenthColor() {
        return this.thirteenthColor;
    }

    public void SetThirteenthColor(Color value) {
        this.thirteenthColor = value;
    }

    public cqs Items() {
        return this.items;
    }

    /// <summary>
    /// The items collection is not checked, so a scheme whose only content is its items still
    /// counts as empty. Any non-null title or nonzero index makes it non-empty. A color made
    /// through Color.FromArgb with value zero is not equal to Color.Empty, because Color equality
    /// also compares how the color was created.
    /// </summary>
    internal bool IsEmpty() {
        return this.title == null && this.index == 0 && this.key == Guid.Empty && this.primaryColor == Color.Empty && this.secondaryColor == Color.Empty && this.thirdColor == Color.Empty && this.fourthColor == Color.Empty && this.fifthColor == Color.Empty && this.sixthColor == Color.Empty && this.seventhColor == Color.Empty && this.eighthColor == Color.Empty && this.ninthColor == Color.Empty && this.tenthColor == Color.Empty && this.eleventhColor == Color.Empty && this.twelfthColor == Color.Empty && this.thirteenthColor == Color.Empty;
    }

    internal ParentContext GetParent() {
        return this.parent;
    }

    /// <summary>
    /// Parent node whose name comes from the owner's DefaultName. The one-argument constructor
    /// builds it with no parent.
    /// </summary>
    internal sealed class SchemeNode : ParentContext {
        private ColorScheme owner;

        internal SchemeNode(ColorScheme owner, ParentContext parent) : base(owner.DefaultName(), parent) {
            this.owner = owner;
        }

        internal SchemeNode(ColorScheme owner) : this(owner, null) {
        }
    }

    /// <summary>
    /// Returns the same string-table entry on every call and reads no instance state. This is what
    /// lets SchemeNode call it while the scheme is still being constructed.
    /// </summary>
    internal string DefaultName() {
        return StringTable.GetString2(-231282143);
    }
}
