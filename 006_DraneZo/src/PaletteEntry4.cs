/*
 * When processed, this record passes its Template to an object reached from the session state,
 * then clears Template and BaseOffset.
 */
using System;


[Serializable]
internal sealed class PaletteEntry4 : BinaryRecord6
{

    public override string Label() => StringTable5.Lookup(-844712071);

    public override bool Process(EvalStack stack)
    {
        stack.GetSessionState().__n13451c11f608f77533dc3bfe().__nbe7c48a408c607c04d94683a(StringTable5.Lookup(-845032028))
            .__nd29fcf92cf4ba5d89141b817(Template.gpnz(), (DocumentItem)Template);
        Template = null;
        BaseOffset = 0;
        return true;
    }
}
