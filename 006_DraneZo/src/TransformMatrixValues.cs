/// <summary>
/// Mutable class holding fifteen float fields named by row and column, M11 through M43.
/// </summary>
internal sealed class TransformMatrixValues{internal float M11,M12,M13,M14,M21,M22,M23,M24,M31,M32,M33,M34,M41,M42,M43; }
