/*
 * Plain value type holding sixteen int fields; because it is a struct, assigning it copies all
 * sixteen values.
 */
#nullable disable
namespace DraneZo;

internal struct IntBlock
{
  public int Value1;
  public int Value2;
  public int Value3;
  public int Value4;
  public int Value5;
  public int Value6;
  public int Value7;
  public int Value8;
  public int Value9;
  public int Value10;
  public int Value11;
  public int Value12;
  public int Value13;
  public int Value14;
  public int Value15;
  public int Value16;
}
