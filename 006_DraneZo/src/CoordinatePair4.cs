/// <summary>
/// A pair of coordinates.
/// </summary>
internal sealed class CoordinatePair4 : CoordinateBase
{
  /// <summary>
  /// Set only in the constructor, so a pair never changes after creation.
  /// </summary>
  private double x;
  private double y;

  /// <summary>
  /// Initializes a new instance of the <see cref="CoordinatePair4"/> class with specified coordinates.
  /// </summary>
  /// <param name="x">
  /// The x-coordinate.
  /// </param>
  /// <param name="y">
  /// The y-coordinate.
  /// </param>
  public CoordinatePair4(double x, double y)
  {
    this.x = x;
    this.y = y;
  }


  /// <summary>
  /// Gets the x-coordinate.
  /// </summary>
  public double GetX()
  {
    return this.x;
  }

  /// <summary>
  /// Gets the y-coordinate.
  /// </summary>
  public double GetY()
  {
    return this.y;
  }
}
