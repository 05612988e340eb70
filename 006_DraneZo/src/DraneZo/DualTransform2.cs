/*
 * Wraps two byte arrays as BindingResult objects at construction; each Transform call wraps its
 * input the same way, combines it with the stored pair through bcwr and returns the bytes read
 * from the outcome.
 */
using System.Runtime;

namespace DraneZo
{
    internal sealed class DualTransform2
    {
        internal BindingResult first;
        internal BindingResult second;
        public DualTransform2(byte[] firstData, byte[] secondData)
        {
            this.first = new BindingResult(firstData);
            this.second = new BindingResult(secondData);
        }

        public byte[] Transform(byte[] data)
        {
            byte[] result;
            BindingResult input = new BindingResult(data);
            // The stored pair is passed as second then first, the reverse of the constructor's
            // argument order.
            BindingResult output = input.bcwr(second, first);
            byte[] bytes = output.bcwk();
            result = bytes;
            input.bcwo();
            output.bcwo();
            return result;
        }

        public BindingResult GetFirstBuffer()
        {
            return first;
        }

        public BindingResult GetSecondBuffer()
        {
            return second;
        }
    }
}
