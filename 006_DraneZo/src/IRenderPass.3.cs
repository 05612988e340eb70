/// <summary>
/// Runs a render step over jom operators into an abkt list, with Begin, End and Reset calls and a
/// result getter.
/// </summary>
internal interface IRenderPass {
    void Execute(IPageRenderer3 renderer, IStreamDecoder decoder, System.Collections.Generic.List<jom> operators, bool clip, System.Collections.Generic.List<abkt> results);
    IMatrixSource2 GetResult();
    void Begin();
    void End();
    void Reset();
}
