/*
 * A serializable text span that also carries a ValueList3 style and sets its start and x
 * positions, with one fixed kind name.
 */
using System;
using System.Runtime.Serialization;

[Serializable]
internal sealed class Glyph2 : TextSpan, ISerializable
{
  private ValueList3 style;

  public Glyph2(ValueList3 style, float start, float x, string text)
    : base(text, '\0', StringTable5.Lookup(-845022521))
  {
    this.style = style;
    this.Start2 = start;
    this.X2 = x;
  }

  public Glyph2(SerializationInfo info, StreamingContext context)
    : base(info, context)
  {
    // Reads style under the same key GetObjectData writes, after the base data; the two keys must
    // stay in step.
    this.style = (ValueList3) info.GetValue(StringTable5.Lookup(-845027110), typeof (ValueList3));
  }

  public ValueList3 Style() => this.style;

  public override string GetKindName() => StringTable5.Lookup(-845022521);

  public override int GetHashCode() => 0;

  public override bool Equals(object obj) => false;

  public override object Clone() => (object) new Glyph2(this.style, this.Start2, this.X2, this.Text);

  public void GetObjectData(SerializationInfo info, StreamingContext context)
  {
    // Base fields are written first, then the style.
    base.GetObjectData(info, context);
    info.AddValue(StringTable5.Lookup(-845027110), (object) this.style, typeof (ValueList3));
  }
}
