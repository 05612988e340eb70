/*
 * Load options that set the format to XPS and carry a batch size, which defaults to 100.
 */
namespace DraneZo
{
    public sealed class XpsLoadOptions : LoadOptions, IPipelineOptions
    {
        public XpsLoadOptions()
        {
            loadFormat = LoadFormat.XPS;
        }

        public int BatchSize { get; set; } = 100;
    }
}
