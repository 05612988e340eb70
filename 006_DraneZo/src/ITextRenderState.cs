using DraneZo;

using DraneZo.Facades;

using DraneZo.Annotations;

/// <summary>
/// Push and Pop nest states. GetDepth counts them, and GetStateAt reads one by index.
/// </summary>
internal interface ITextRenderState : IGraphicsState4
{
    IRenderState2 GetState();

    int GetDepth();

    IRenderState2 GetStateAt(int p0);

    void Push();

    void Pop();

    void BeginText();

    void EndText();

    void SetMode(int p0);

    void Restore();

    void SetFont(int p0, nbf p1);

    void Flush();

    void ShowText(char[] p0, int[] p1, int[] p2, bool p3);
}
