/*
 * Value type with five string fields; copying it copies the references, not the strings.
 */
#nullable disable
namespace DraneZo;

internal struct LabelSet
{
  public string Value1;
  public string Value2;
  public string Value3;
  public string Value4;
  public string Value5;
}
