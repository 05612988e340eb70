/// <summary>
/// Holds a labelled, numbered set of eight page distances (outer left, top, right and bottom plus
/// an inner set) and a lock flag, all kept as floats. The float constructor stores values as given,
/// while the int constructor first runs each distance through PageGeometry.ScaleByPointTwentyFour.
/// Accessors are explicit get_ and set_ methods marked SpecialName, so callers reach them as
/// properties. Distances and the lock can change after construction, but id and label cannot. Scale
/// and Duplicate both return fresh instances built through the float constructor.
/// </summary>
internal sealed class PageMargins : IDrawingState2
{
    /// <summary>
    /// Identity of this margin set, set only by the constructors because no setter exists.
    /// </summary>
    private int id;

    private string label;

    private float left;

    private float top;

    private float right;

    private float bottom;

    /// <summary>
    /// The inner distances are stored separately from the outer ones and are never derived from
    /// them here.
    /// </summary>
    private float innerLeft;

    private float innerTop;

    private float innerRight;

    private float innerBottom;

    private bool isLocked;

    /// <summary>
    /// Stores every argument unchanged. C# picks this overload whenever any distance argument is a
    /// float, so passing 10f stores 10.
    /// </summary>
    public PageMargins(int id, string label, float left, float top, float right, float bottom, float innerLeft, float innerTop, float innerRight, float innerBottom, bool isLocked)
    {
        this.id = id;
        this.label = label;
        this.left = left;
        this.top = top;
        this.right = right;
        this.bottom = bottom;
        this.innerLeft = innerLeft;
        this.innerTop = innerTop;
        this.innerRight = innerRight;
        this.innerBottom = innerBottom;
        this.isLocked = isLocked;
    }

    /// <summary>
    /// C# chooses this overload only when all eight distances are ints. Each is cast to float and
    /// passed through PageGeometry.ScaleByPointTwentyFour, so the stored numbers are that method's
    /// results, not the raw arguments.
    /// </summary>
    public PageMargins(int id, string label, int left, int top, int right, int bottom, int innerLeft, int innerTop, int innerRight, int innerBottom, bool isLocked)
    {
        this.id = id;
        this.label = label;
        this.left = PageGeometry.ScaleByPointTwentyFour((float)left);
        this.top = PageGeometry.ScaleByPointTwentyFour((float)top);
        this.right = PageGeometry.ScaleByPointTwentyFour((float)right);
        this.bottom = PageGeometry.ScaleByPointTwentyFour((float)bottom);
        this.innerLeft = PageGeometry.ScaleByPointTwentyFour((float)innerLeft);
        this.innerTop = PageGeometry.ScaleByPointTwentyFour((float)innerTop);
        this.innerRight = PageGeometry.ScaleByPointTwentyFour((float)innerRight);
        this.innerBottom = PageGeometry.ScaleByPointTwentyFour((float)innerBottom);
        this.isLocked = isLocked;
    }
    [System.Runtime.CompilerServices.SpecialName]
    public int get_Id()
    {
        return id;
    }
    [System.Runtime.CompilerServices.SpecialName]
    public string get_Label()
    {
        return label;
    }
    [System.Runtime.CompilerServices.SpecialName]
    public float get_Left()
    {
        return left;
    }
    [System.Runtime.CompilerServices.SpecialName]
    public void set_Left(float value)
    {
        left = value;
    }
    [System.Runtime.CompilerServices.SpecialName]
    public float get_Top()
    {
        return top;
    }
    [System.Runtime.CompilerServices.SpecialName]
    public void set_Top(float value)
    {
        top = value;
    }
    [System.Runtime.CompilerServices.SpecialName]
    public float get_Right()
    {
        return right;
    }
    [System.Runtime.CompilerServices.SpecialName]
    public void set_Right(float value)
    {
        right = value;
    }
    [System.Runtime.CompilerServices.SpecialName]
    public float get_Bottom()
    {
        return bottom;
    }
    [System.Runtime.CompilerServices.SpecialName]
    public void set_Bottom(float value)
    {
        bottom = value;
    }
    [System.Runtime.CompilerServices.SpecialName]
    public float get_InnerLeft()
    {
        return innerLeft;
    }
    [System.Runtime.CompilerServices.SpecialName]
    public void set_InnerLeft(float value)
    {
        innerLeft = value;
    }
    [System.Runtime.CompilerServices.SpecialName]
    public float get_InnerTop()
    {
        return innerTop;
    }
    [System.Runtime.CompilerServices.SpecialName]
    public void set_InnerTop(float value)
    {
        innerTop = value;
    }
    [System.Runtime.CompilerServices.SpecialName]
    public float get_InnerRight()
    {
        return innerRight;
    }
    [System.Runtime.CompilerServices.SpecialName]
    public void set_InnerRight(float value)
    {
        innerRight = value;
    }
    [System.Runtime.CompilerServices.SpecialName]
    public float get_InnerBottom()
    {
        return innerBottom;
    }
    [System.Runtime.CompilerServices.SpecialName]
    public void set_InnerBottom(float value)
    {
        innerBottom = value;
    }
    [System.Runtime.CompilerServices.SpecialName]
    public bool get_IsLocked()
    {
        return isLocked;
    }
    [System.Runtime.CompilerServices.SpecialName]
    public void set_IsLocked(bool value)
    {
        isLocked = value;
    }
    public IDrawingState2 Scale(float factor)
    {
        float num = 1f;
        // The new instance goes through the float constructor, so the int-overload conversion is
        // not applied a second time.
        return new PageMargins(id, label, left * num, top * num, right * num, bottom * num, innerLeft * num, innerTop * num, innerRight * num, innerBottom * num, isLocked);
    }

    /// <summary>
    /// Builds a separate instance with the same id, label, distances and lock state, so later
    /// setter calls on one do not change the other.
    /// </summary>
    internal object Duplicate()
    {
        return new PageMargins(id, label, left, top, right, bottom, innerLeft, innerTop, innerRight, innerBottom, isLocked);
    }
}
