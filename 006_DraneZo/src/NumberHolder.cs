/// <summary>
/// Holds a mutable integer that doubles as its name, formatted with Resources2.Culture.
/// </summary>
internal sealed class NumberHolder : IGlyphTables, INameProvider
{
  private int number;

  public NumberHolder(int number) => this.number = number;

  internal int GetNumber() => this.number;

  internal void SetNumber(int number) => this.number = number;

  /// <summary>
  /// Both table getters return a new empty array on each call.
  /// </summary>
  public PropertyEntry2[] GetTablesA() => new PropertyEntry2[0];

  public ConfigNode2[] GetTablesB() => new ConfigNode2[0];

  public string GetName() => this.number.ToString(Resources2.Culture);
}
