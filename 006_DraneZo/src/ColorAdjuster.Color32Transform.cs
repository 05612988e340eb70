/*
 * Rebuilds a Color32 from the input's first three values, with a fourth computed from a scaled
 * factor.
 */
using System;

internal sealed partial class ColorAdjuster : rre
{
    public override Color32 __n8596d45b7ebf12ff8badf480(Color32 pounder)
    {
        // The fourth value is 255 times aquk(), rounded half to even; for example, 0.5 gives
        // 127.5, which becomes 128.
        return new Color32(pounder.clvc(), pounder.clvd(), pounder.clve(), (int)Math.Round(255.0 * evbo().aquk()));
    }

    protected override rre CreateInstance()
    {
        return new ColorAdjuster();
    }
}
