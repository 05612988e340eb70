internal sealed partial class InvisibleCharTable
{
  private bool[] flags;

  public InvisibleCharTable()
  {
    // The table has 65536 entries, so any char value indexes it directly. Only the nine code units
    // below are true.
    SetFlags(new bool[65536]);
    GetFlags()[8288] = true;
    GetFlags()[8289] = true;
    GetFlags()[8290] = true;
    GetFlags()[8291] = true;
    GetFlags()[6158] = true;
    GetFlags()[8203] = true;
    GetFlags()[8204] = true;
    GetFlags()[8205] = true;
    GetFlags()[65279] = true;
  }
}
