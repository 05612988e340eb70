/// <summary>
/// Get and set pairs for fill and outline, both qds, and for color and stroke, both nst.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[Provider((ProviderKind)3)]
internal interface IGraphicState
{
    qds Fill();
    void SetFill(qds fill);
    qds Outline();
    void SetOutline(qds outline);
    nst Color();
    void SetColor(nst color);
    nst Stroke();
    void SetStroke(nst stroke);
}
