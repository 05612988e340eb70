/*
 * Stroke settings with an sbq brush and pen, a float width and a dash flag. It also holds a scz
 * segment list that can be set whole or changed one segment at a time.
 */
using System.Collections.Generic;

internal interface IStrokeStyle
{
  sbq GetBrush();

  void SetBrush(sbq brush);

  sbq GetPen();

  void SetPen(sbq pen);

  float GetWidth();

  void SetWidth(float width);

  bool IsDashed();

  void SetDashed(bool dashed);

  void SetSegments(List<scz> segments);

  void AddSegment(scz segment);

  zar GetSegments();

  void RemoveSegment(scz segment);
}
