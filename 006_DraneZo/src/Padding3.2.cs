/// <summary>
/// Holds four mutable integer margins, defaulting to 91440 left and right and 45720 top and bottom,
/// while CreateZero gives all zeros. Note that the constructor takes them in the order left, top,
/// right, bottom. Equality compares all four and requires the exact type Padding3, and the hash
/// folds bottom, left, right and top with a multiplier of 397, so changing a margin after using the
/// object as a key changes its hash. DeflateRectangle moves each edge inward: with the defaults,
/// 0,0 to 200000,100000 becomes 91440,45720 to 108560,54280. Margins wider than the rectangle give
/// a negative width.
/// </summary>
internal sealed class Padding3 {
    private int bottom = 45720;
    private int left = 91440;
    private int right = 91440;
    private int top = 45720;

    public Padding3()
    {
    }

    public Padding3(int left, int top, int right, int bottom)
    {
        this.bottom = bottom;
        this.left = left;
        this.right = right;
        this.top = top;
    }

    public static Padding3 CreateZero()
    {
        return new Padding3(0, 0, 0, 0);
    }

    public bool EqualsMargins(Padding3 other)
    {
        if (object.ReferenceEquals(null, other)) {
            return false;
        }
        if (object.ReferenceEquals(this, other)) {
            return true;
        }
        return other.bottom == bottom && other.left == left && other.right == right && other.top == top;
    }

    public override bool Equals(object obj)
    {
        if (object.ReferenceEquals(null, obj)) {
            return false;
        }
        if (object.ReferenceEquals(this, obj)) {
            return true;
        }
        if (obj.GetType() != typeof (Padding3)) {
            return false;
        } 
        return EqualsMargins((Padding3)obj);
    }

    public override int GetHashCode()
    {
        int hash = bottom;
        hash = (hash * 397) ^ left;
        hash = (hash * 397) ^ right;
        hash = (hash * 397) ^ top;
        return hash;
    }

    public System.Drawing.RectangleF DeflateRectangle(System.Drawing.RectangleF rectangle)
    {
        return System.Drawing.RectangleF.FromLTRB(rectangle.Left + GetLeft(), rectangle.Top + GetTop(), rectangle.Right - GetRight(), rectangle.Bottom - GetBottom());
    }

    public int GetTop()
    {
        return top;
    }

    public void SetTop(int value)
    {
        top = value;
    }

    public int GetBottom()
    {
        return bottom;
    }

    public void SetBottom(int value)
    {
        bottom = value;
    }

    public int GetLeft()
    {
        return left;
    }

    public void SetLeft(int value)
    {
        left = value;
    }

    public int GetRight()
    {
        return right;
    }

    public void SetRight(int value)
    {
        right = value;
    }
}
