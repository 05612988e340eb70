/*
 * A content item that points at a reference, optionally with an index and a position, and writes
 * itself as one element whose attributes depend on whether an index is set. The index starts at
 * -1, which marks it as unset; GetIndex reports that as 0, and HasLocation needs both a set index
 * and a non-empty point.
 */
using System;
using System.Globalization;

internal sealed class Placement2 : ContentItem
{
  private System.Drawing.PointF location;
  private int index = -1;

  public Placement2(string reference, int index, System.Drawing.PointF point)
  {
		SetReference(reference);
		// A negative index with a non-empty point is rejected so that a location only travels with
		// an index; index -1 with point (0,0) is still allowed because that point is empty.
		if (index < 0 && !point.IsEmpty)
		{
				throw new ArgumentException(StringTable5.Lookup(-843823479));
		}
		SetIndex(index);
		SetLocation(point);
  }

  public void SetIndex(int value)
  {
		index = value;
  }

  public int GetIndex()
  {
		if (index >= 0)
		{
				return index;
		}
		return 0;
  }

  public System.Drawing.PointF GetLocation()
  {
		if (location != null)
		{
				return location;
		}
		return new System.Drawing.Point(0, 0);
  }

  public void SetLocation(System.Drawing.PointF point)
  {
		location = point;
  }

  private bool HasIndex()
  {
		return index >= 0;
  }

  public bool HasLocation()
  {
		if (!HasIndex())
		{
				return false;
		}
		return !location.IsEmpty;
  }

  /// <summary>
  /// Equality compares index and location only; the reference held by ContentItem plays no part.
  /// </summary>
  public override bool Equals(ContentItem other)
  {
		if (other == null)
		{
				throw new NullReferenceException(StringTable5.Lookup(-843823285));
		}
		Placement2 placement = other as Placement2;
		if (placement == null)
		{
				return false;
		}
		if (index != placement.index)
		{
				return false;
		}
		if (location == null || placement.location == null)
		{
				return false;
		}
		if (!GetLocation().Equals(placement.GetLocation()))
		{
				return false;
		}
		return true;
  }

  public override void WriteContent(IWriter writer)
  {
		ItemList2 items = new ItemList2();
		// With an index, four attributes are written: reference, index, and X and Y formatted with
		// the invariant culture so decimals use a dot on any locale. Without one, only the
		// reference is written, under another table entry.
		if (HasIndex())
		{
				System.Drawing.PointF pointF = GetLocation();
				items.AddItem(null, StringTable5.Lookup(-844728622), StringTable5.Lookup(-844728622), StringTable5.Lookup(-843597542), GetReference());
				items.AddItem(null, StringTable5.Lookup(-843823569), StringTable5.Lookup(-843823569), StringTable5.Lookup(-843597542), index.ToString());
				items.AddItem(null, StringTable5.Lookup(-844726322), StringTable5.Lookup(-844726322), StringTable5.Lookup(-843597542), pointF.X.ToString(CultureInfo.InvariantCulture));
				items.AddItem(null, StringTable5.Lookup(-844726311), StringTable5.Lookup(-844726311), StringTable5.Lookup(-843597542), pointF.Y.ToString(CultureInfo.InvariantCulture));
		}
		else
		{
				items.AddItem(null, StringTable5.Lookup(-844710188), StringTable5.Lookup(-844710188), StringTable5.Lookup(-843597542), GetReference());
		}
		// The element is written empty, with start and end emitted back to back and no child
		// content.
		writer.WriteStartElement(OperatorTable.GetPrefix(), OperatorTable.GetLocalName(), OperatorTable.GetNamespaceUri(), items);
		writer.WriteEndElement(OperatorTable.GetPrefix(), OperatorTable.GetLocalName(), OperatorTable.GetNamespaceUri());
  }

  public string BuildDescription()
  {
		object[] parts = new object[8];
		parts[0] = StringTable5.Lookup(-843823250);
		parts[1] = GetReference();
		parts[2] = StringTable5.Lookup(-843823236);
		parts[3] = GetIndex();
		parts[4] = StringTable5.Lookup(-843823346);
		parts[5] = GetLocation();
		parts[6] = StringTable5.Lookup(-844758424);
		string text = StringTable5.Lookup(-844901536);
		// The closing part switches between two table entries depending on HasLocation.
		if (!HasLocation())
		{
				text = StringTable5.Lookup(-843823343);
		}
		parts[7] = text;
		return string.Concat(parts);
  }
}
