/// <summary>
/// Paints onto a target at a location and links to a next painter.
/// </summary>
internal 
    interface IPainter {
        void Paint(btj  target,Location  location,avk  options) ;
        IPainter Next() ;
    }
