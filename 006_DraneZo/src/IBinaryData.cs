/// <summary>
/// Contract for reading and replacing an object's raw bytes and reporting which encoder kind
/// applies to them.
/// </summary>
internal interface IBinaryData{ 
  byte[] GetBytes ();
  void SetBytes ( byte[] data );
  PdfObjectKind GetEncoder ();
}
