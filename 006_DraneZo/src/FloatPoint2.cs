/// <summary>
/// A mutable pair of float coordinates with value equality, a bulk conversion to
/// System.Drawing.PointF arrays, and a text form built from decoded separator strings.
/// </summary>
internal sealed class FloatPoint2 {
    public float X;

    public float Y;

    public FloatPoint2(float x, float y) {
        X = x;
        Y = y;
    }

    public override bool Equals(object obj) {
        if (this == obj) {
            return true;
        }

        if (obj == null) {
            return false;
        }

        if (!(obj is FloatPoint2)) {
            return false;
        }

        var other = (FloatPoint2)obj;
        // float.Equals, unlike ==, treats NaN as equal to NaN, so two points holding NaN in the
        // same coordinate still compare equal.
        if (!X.Equals(other.X)) {
            return false;
        }

        if (!Y.Equals(other.Y)) {
            return false;
        }

        return true;
    }

    public override int GetHashCode() {
        var hash = 1;
        hash = (int)(31 * hash + System.BitConverter.Int64BitsToDouble((long)X));
        hash = (int)(31 * hash + System.BitConverter.Int64BitsToDouble((long)Y));
        return hash;
    }

    public static System.Drawing.PointF[] ToPointFArray(FloatPoint2[] points) {
        var result = new System.Drawing.PointF[points.Length];
        // Copies element by element; a null entry in points throws NullReferenceException, and an
        // empty input yields an empty array.
        for (var i = 0; i < points.Length; i++) {
            result[i] = new System.Drawing.PointF(points[i].X, points[i].Y);
            continue;
        }

        return result;
    }

    public override string ToString() {
        var parts = new string[5];
        parts[0] = StringDecoder2.GetString(1580709942);
        parts[1] = X.ToString();
        parts[2] = StringDecoder2.GetString(1580709144);
        parts[3] = Y.ToString();
        parts[4] = StringDecoder2.GetString(1580709332);
        return string.Concat(parts);
    }
}
