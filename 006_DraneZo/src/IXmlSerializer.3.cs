/// <summary>
/// Serializes an element either to a returned string or to a TextWriter; each form has five
/// matching overloads, adding offsets, an indent flag, both, or a yzt options object, so either
/// output path takes the same settings.
/// </summary>
internal interface IXmlSerializer {
  string Serialize(ElementRef2 element);
  string Serialize(ElementRef2 element, IOffsetSource offsets);
  string Serialize(ElementRef2 element, bool indent);
  string Serialize(ElementRef2 element, IOffsetSource offsets, bool indent);
  string Serialize(ElementRef2 element, yzt options);
  void Write(ElementRef2 element, System.IO.TextWriter writer);
  void Write(ElementRef2 element, System.IO.TextWriter writer, IOffsetSource offsets);
  void Write(ElementRef2 element, System.IO.TextWriter writer, bool indent);
  void Write(ElementRef2 element, System.IO.TextWriter writer, IOffsetSource offsets, bool indent);
  void Write(ElementRef2 element, System.IO.TextWriter writer, yzt options);
}
