/*
 * Extends OrganizerBaseOptions with one PageSize setting, which starts as A4 until a caller
 * replaces it.
 */
namespace DraneZo.LowCode
{
    public sealed class ResizeOptions : OrganizerBaseOptions
    {
        PageSize pageSize;

        public ResizeOptions()
        {
            this.PageSize = PageSize.A4;
        }

        public PageSize PageSize
        {
            get { return pageSize; }
            set { pageSize = value; }
        }
    }
}
