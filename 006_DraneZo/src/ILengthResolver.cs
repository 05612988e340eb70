/*
 * Computes a long for a DOM node using an IByteWriter, and reads a node through a ref parameter.
 */
#nullable disable
internal interface ILengthResolver
{
  long ComputeLength(IByteWriter p0, IDomNode p1);

  void ReadNode(ITextReader p0, ref IDomNode p1);
}
