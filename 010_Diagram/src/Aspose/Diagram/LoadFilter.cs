/*
 * Holds one LoadDataFilterOptions value, meant to choose which data a load reads; it defaults to
 * All and can be replaced later through the property.
 */
namespace Aspose.Diagram
{
    public class LoadFilter
    {
        private LoadDataFilterOptions options;

        public LoadFilter()
        {
            this.options = LoadDataFilterOptions.All;
        }

        /// <summary>
        /// The value passed is stored as given, with no check.
        /// </summary>
        public LoadFilter(LoadDataFilterOptions opts)
        {
            this.options = opts;
        }

        public LoadDataFilterOptions LoadDataFilterOptions
        {
            get { return options; }
            set { options = value; }
        }
    }
}
