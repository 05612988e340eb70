/*
 * Lists tab leader styles: solid, dash, dot or none.
 */
namespace DraneZo.Text
{
    public enum TabLeaderType
    {
        Solid,
        Dash,
        Dot,
        None
    }
}
