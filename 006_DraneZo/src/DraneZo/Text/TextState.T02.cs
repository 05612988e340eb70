#pragma warning disable CS1591
namespace DraneZo.Text
{
    public partial class TextState
    {
    }
}
#pragma warning restore CS1591
