/// <summary>
/// Lists the ways a shape can be filled: solid, hatch, texture or gradient.
/// </summary>
internal 
    enum FillStyle
    {
        Solid,
        Hatch,
        Texture,
        LinearGradient,
        PathGradient
    }
