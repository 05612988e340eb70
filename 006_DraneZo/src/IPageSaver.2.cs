/// <summary>
/// Writes an hlq page to a byte writer using save options.
/// </summary>
internal interface IPageSaver {
  void Save(IByteWriter writer, hlq page, DraneZo.SaveOptions options);
}
