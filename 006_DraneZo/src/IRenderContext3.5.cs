/// <summary>
/// Render context that tests whether it accepts an rpz item and exposes root, selection, cursor,
/// transform, clip, fill, stroke, pattern, gradient, font, text cursor and seven jew points. It
/// also applies an ekp state and creates ujv instances by type.
/// </summary>
internal interface IRenderContext3 {
    bool Accepts(rpz item);
    rdx GetRoot();
    vhh GetSelection();
    qwm GetCursor();
    jew GetStart();
    jew GetEnd();
    coc GetTransform();
    msa GetClip();
    uch GetFill();
    fxh GetStroke();
    jew GetLeft();
    jew GetRight();
    cdv GetPattern();
    pfl GetGradient();
    jew GetTop();
    jew GetBottom();
    jew GetOrigin();
    woe GetFont();
    IPathCursor GetText();
    void Apply(ekp state);
    ujv Create(System.Type type);
}
