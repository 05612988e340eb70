/// <summary>
/// Sixteen int slots in a value type, making 64 bytes of fields. Assigning or passing it copies all
/// sixteen values, so a change made through the copy does not reach the original.
/// </summary>
struct PixelLayout {
  public int Slot1;
  public int Slot2;
  public int Slot3;
  public int Slot4;
  public int Slot5;
  public int Slot6;
  public int Slot7;
  public int Slot8;
  public int Slot9;
  public int Slot10;
  public int Slot11;
  public int Slot12;
  public int Slot13;
  public int Slot14;
  public int Slot15;
  public int Slot16;
}
