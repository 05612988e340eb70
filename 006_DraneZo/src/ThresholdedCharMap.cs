/*
 * Keyed map whose threshold test passes once the entry count reaches dmrh. dmrh defaults to 5 and
 * can be changed with SetThreshold; a threshold of 0 is always reached.
 */
using System.Collections.Generic;
sealed partial class ThresholdedCharMap: eni.enl<bsj,List<char>>
{
    public ThresholdedCharMap(eni owner):
        base(owner)
    {
        dmrh = 5;
    }

    public void SetThreshold(int threshold)
    {
        dmrh = threshold;
    }

    protected override bool IsThresholdReached(SafeDictionary<bsj, List<char>> map)
    {
        int count = map.Count;
        bool reached = count >= dmrh;
        return reached;
    }
}
