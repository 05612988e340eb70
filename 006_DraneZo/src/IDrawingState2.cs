/// <summary>
/// Rectangle-like state with an id and a label, float get/set pairs for the outer left, top, right
/// and bottom edges and for the four inner edges, and a lock flag; Scale takes a factor and returns
/// an IDrawingState2.
/// </summary>
internal interface IDrawingState2 {
    IDrawingState2 Scale(float factor);
    int get_Id();
    string get_Label();
    float get_Left();
    void set_Left(float value);
    float get_Top();
    void set_Top(float value);
    float get_Right();
    void set_Right(float value);
    float get_Bottom();
    void set_Bottom(float value);
    float get_InnerLeft();
    void set_InnerLeft(float value);
    float get_InnerTop();
    void set_InnerTop(float value);
    float get_InnerRight();
    void set_InnerRight(float value);
    float get_InnerBottom();
    void set_InnerBottom(float value);
    bool get_IsLocked();
    void set_IsLocked(bool value);
}
