/*
 * Options for a resize operation, holding a target page size that starts as A4.
 */
namespace DraneZo.LowCode
{
    public sealed class ResizeOptions : OrganizerBaseOptions
    {
        public ResizeOptions()
        {
            PageSize = PageSize.A4;
        }

        public PageSize PageSize { get; set; }
    }
}
