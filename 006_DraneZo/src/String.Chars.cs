/// <summary>
/// Two PDF object contracts: a property bag enumerable as string-to-IPdfObject pairs, with many
/// getters for numbers, node lists, references, entries and objects plus Reset, and a numeric value
/// readable as several integer and floating-point types.
/// </summary>
internal interface IPropertyBag2 : BorderStyle2, IPdfObject, IDocumentNode, System.Collections.Generic.IEnumerable<System.Collections.Generic.KeyValuePair<string, IPdfObject>> {
  INumericValue2 GetNumber1();
  INumericValue2 GetNumber2();
  INumericValue2 GetNumber3();
  INumericValue2 GetNumber4();
  INodeList3 GetNodeList1();
  ITextLabel GetLabel();
  IReferenceObject GetReference1();
  INumericValue2 GetNumber5();
  INodeList3 GetNodeList2();
  hmw GetEntry1();
  IPdfObject GetObject1();
  hmw GetEntry2();
  IPdfObject GetObject2();
  IPdfObject GetObject3();
  IPdfObject GetObject4();
  IPdfObject GetObject5();
  INumericValue2 GetNumber6();
  INumericValue2 GetNumber7();
  IReferenceObject GetReference2();
  IPdfObject GetObject6();
  IPdfObject GetObject7();
  INumericValue2 GetNumber8();
  INumericValue2 GetNumber9();
  IReferenceObject GetReference3();
  IReferenceObject GetReference4();
  void Reset();
}
/// <summary>
/// Numeric PDF value convertible to int, uint, long, float and double, with a Magnitude query and a
/// double setter.
/// </summary>
internal interface INumericValue2 : IPdfObject {
  int AsInt();
  uint AsUInt();
  double AsDouble();
  long AsLong();
  float AsFloat();
  double Magnitude();
  void SetValue(double value);
  string ToString();
}
