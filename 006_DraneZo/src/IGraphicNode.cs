/// <summary>
/// Read-only graphic tree node: parent, name, index, visibility, size, position and ratio as
/// doubles, start and end matrices, style, glyphs keyed by int, and indexed children.
/// </summary>
internal interface IGraphicNode
{
    IGraphicNode GetParent();

    string GetName();

    int GetIndex();

    bool IsVisible();

    IElementProperties GetProperties();

    double GetWidth();

    bool IsEmpty();

    System.Collections.Generic.Dictionary<int, IGlyph> GetGlyphs();

    double GetX();

    double GetY();

    IMatrix GetStart();

    IMatrix GetEnd();

    ISum GetSum();

    double GetHeight();

    double GetRatio();

    IStyleInfo2 GetStyleInfo();

    ICharacterInfo GetChild(int index);
}
