/// <summary>
/// Exposes jtd.juu settings and gets or sets a ytg theme.
/// </summary>
interface IStyleHolder
{
    
    jtd.juu GetSettings();
    
    ytg GetTheme();
    
    void SetTheme(ytg p0);
}
