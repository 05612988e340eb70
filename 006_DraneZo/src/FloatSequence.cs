/*
 * Collects floats in insertion order. GetValue returns the list itself, so floats added later also
 * show up through a sequence returned earlier.
 */
using System.Collections.Generic;

#nullable disable
internal sealed class FloatSequence : ValueHolder25<IEnumerable<float>>
{
  private List<float> values = new List<float>();

  public FloatSequence(DocumentSession2 session)
    : base(session)
  {
  }

  public void Add(float value) => this.values.Add(value);

  public override IEnumerable<float> GetValue() => (IEnumerable<float>) this.values;
}
