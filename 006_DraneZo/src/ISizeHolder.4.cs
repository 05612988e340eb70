/// <summary>
/// Gets and sets a SizeF value.
/// </summary>
internal interface ISizeHolder {
  System.Drawing.SizeF GetSize();
  void SetSize(System.Drawing.SizeF size);
}
