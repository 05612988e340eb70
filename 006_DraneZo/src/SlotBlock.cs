/// <summary>
/// Ten public int fields, Slot01 to Slot10, each starting at zero.
/// </summary>
internal sealed class SlotBlock
{
    public int Slot01;

    public int Slot02;

    public int Slot03;

    public int Slot04;

    public int Slot05;

    public int Slot06;

    public int Slot07;

    public int Slot08;

    public int Slot09;

    public int Slot10;
}
