/*
 * Edit options for XPS; the bool constructor sets EnablePagination, and the parameterless one
 * keeps the base default.
 */
namespace GalnoRas.Editor.Options
{
    public sealed class XpsEditOptions : FixedLayoutEditOptionsBase
    {
        public XpsEditOptions()
        {
        }

        public XpsEditOptions(bool enablePagination)
        {
            this.EnablePagination = enablePagination;
        }
    }
}
