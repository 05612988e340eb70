/*
 * Wraps one save flag, UseFlowMode, which is false in a default struct value.
 */
namespace Galnoras.Web.UI.Conversion.Saving
{
    public struct WordsSaveOptions
    {
        private bool _useFlowMode;

        public bool UseFlowMode
        {
            get { return _useFlowMode; }
            set { _useFlowMode = value; }
        }
    }
}
