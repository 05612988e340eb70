/// <summary>
/// Supplies the fixed type name "RCGetSegmentsEX" to its base.
/// </summary>
internal sealed class TypeNameProvider : TypeNameBase
{
  /// <inheritdoc/>
  public override string GetTypeName() => "RCGetSegmentsEX";
}
