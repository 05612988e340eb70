/*
 * A key generator that forces its instanceId to 8 and produces 8-byte keys. ValidateState runs the
 * base checks, then turns 0 or 7 into 8, keeps 8, and throws ArgumentException for any other
 * value, such as 16.
 */
using System;


using System.Data;

namespace Aspose.Cells
{
    internal class KeyGenerator2 : KeyGeneratorBase
    {
        public KeyGenerator2()
        {
        }

        internal KeyGenerator2(int strength)
            : base(strength)
        {
        }

        protected override void ValidateState(RecordBase3 state)
        {
            base.ValidateState(state);
            if (instanceId != 0 && instanceId != 7)
            {
                if (instanceId != 8)
                {
                    throw new ArgumentException(StringTable.GetString(-301797251) + 64 + StringTable.GetString(-301797361));
                }
                return;
            }
            instanceId = 8;
        }

        protected override byte[] GenerateKey()
        {
            byte[] array = new byte[8];
            do
            {
                // Each pass draws fresh random bytes and sets odd parity. The loop repeats until
                // IsWeakKey rejects the key, so the returned key always has odd parity.
                random.NextBytes(array);
                KeyParameterBase.SetOddParity(array);
            }
            while (KeyParameterBase.IsWeakKey(array, 0));
            return array;
        }
    }
}
