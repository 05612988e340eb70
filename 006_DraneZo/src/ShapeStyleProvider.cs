/// <summary>
/// Holds one eagerly created shared instance, returned by GetInstance.
/// </summary>
internal sealed class ShapeStyleProvider : SingletonBase<ShapeStyle>
{
  private static readonly ShapeStyleProvider instance = new ShapeStyleProvider();

  internal static ShapeStyleProvider GetInstance() => ShapeStyleProvider.instance;
}
