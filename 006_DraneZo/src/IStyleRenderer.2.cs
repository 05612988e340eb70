/// <summary>
/// Renders, applies or resets a style at a position through a writer.
/// </summary>
internal 
    interface IStyleRenderer {
        void Render(Position2  position,ContentWriter2  writer) ;
        void Apply(Position2  position,ContentWriter2  writer) ;
        void Reset(Position2  position,ContentWriter2  writer) ;
    }
