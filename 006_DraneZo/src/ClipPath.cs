/// <summary>
/// Declares line-style and state access: line cap, join, flatness, stroke adjust, antialias and
/// dash data setters, plus Push, Pop and Reset calls. Stored xtm states can be looked up by integer
/// id, by GraphicsOperation key or as a whole dictionary.
/// </summary>
internal interface ClipPath
{
    void SetLineCap(int lineCap);

    bool GetStrokeAdjust();

    void SetStrokeAdjust(bool value);

    void SetAntiAlias(bool value);

    int GetFlatness();

    void SetFlatness(int value);

    xtm GetCurrentState();

    void SetCurrentState(xtm state);

    int GetLineJoin();

    void SetLineJoin(int lineJoin);

    GraphicsOperation GetOperation();

    void SetOperation(GraphicsOperation operation);

    void SetDashData(byte[] data);

    void SetOrigin(float x, float y);

    void Push();

    void Pop();

    void Reset();

    System.Collections.Generic.IDictionary<int, xtm> GetStates();

    xtm GetState(int id);

    xtm GetStateByKey(GraphicsOperation operation);

    Color2 ConvertColor(Color2 color);
}
