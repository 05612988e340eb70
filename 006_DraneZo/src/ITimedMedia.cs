/*
 * DOM node with long timestamp, duration, position and length values, an ITextReader source,
 * buffer and settable output dictionaries, samples fetched by two ints, a loaded flag and a reset.
 */
#nullable disable
internal interface ITimedMedia : IDomNode, IPropertyNode
{
  long GetTimestamp();

  void SetTimestamp(long p0);

  long GetDuration();

  void SetDuration(long p0);

  long GetPosition();

  ITextReader GetSource();

  bool IsLoaded();

  IPropertyDictionary GetBuffer();

  long GetLength();

  IShapeNode GetSample(int p0, int p1);

  IPropertyDictionary GetOutput();

  void SetOutput(IPropertyDictionary p0);

  void Reset();
}
