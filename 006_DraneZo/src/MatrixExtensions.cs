/// <summary>
/// Returns true only when a path's dash array begins with the four values 1, 0, 0, 1.
/// </summary>
internal static class MatrixExtensions {
    public static bool IsIdentity(this IPathBuilder4 path) {
        float[] matrix = path.GetDashes();
        if (matrix[0] == 1f) {
            if (matrix[1] == 0f && matrix[2] == 0f) {
                return matrix[3] == 1f;
            }
        }
        return false;
    }
}
