/// <summary>
/// Represents a page coordinate type.
/// </summary>
/// <param name="coordinateType"></param>
internal sealed class CoordinateHolder(DraneZo.PageCoordinateType coordinateType) : AlignmentBase {
    private readonly DraneZo.PageCoordinateType coordinateType = coordinateType;

    /// <inheritdoc />
    public DraneZo.PageCoordinateType GetCoordinateType() {
        return coordinateType;
    }
}
