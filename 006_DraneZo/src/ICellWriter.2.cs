/// <summary>
/// Writes one cell, addressed by row and column, using the given SettingsBase.
/// </summary>
internal interface ICellWriter {
  void WriteCell(int row, int column, SettingsBase settings);
}
