/*
 * Stores a kind and five integer parameters that cannot change, and creates a new
 * DefaultCipherCore from them on request.
 */
namespace Aspose.Cells
{
    internal sealed class ManualLayoutRecord : cti
    {
        readonly int kind;

        readonly int param1;

        readonly int param2;

        readonly int param3;

        readonly int param4;

        readonly int param5;

        internal ManualLayoutRecord(int kind, int param1, int param2, int param3, int param4, int param5)
        {
            this.kind = kind;
            this.param1 = param1;
            this.param2 = param2;
            this.param3 = param3;
            this.param4 = param4;
            this.param5 = param5;
        }

        public int Kind => kind;

        /// <summary>
        /// Each call returns a new object, with the parameters passed in declaration order.
        /// </summary>
        public CipherCore CreateInfo()
        {
            return new CipherCore.DefaultCipherCore(kind, param1, param2, param3, param4, param5);
        }
    }
}
