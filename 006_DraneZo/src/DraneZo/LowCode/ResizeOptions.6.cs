/*
 * Holds the target page size for the Resize operation, set to A4 at construction through the
 * property.
 */
namespace DraneZo.LowCode
{
    /// <summary>
    /// Представляет параметры для операции Resize
    /// </summary>
    public sealed class ResizeOptions : OrganizerBaseOptions
    {
        private PageSize pageSize;

        public ResizeOptions()
        {
            this.PageSize = PageSize.A4;
        }

        public PageSize PageSize { get => pageSize; set => pageSize = value; }
    }
}
