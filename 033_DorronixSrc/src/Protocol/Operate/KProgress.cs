/*
 * Progress for an operate task; SetProgress clamps the value, so 150 stores 100.
 */
using System;

namespace Dorronix.Src.Protocol.Operate
{
    class KProgress
    {
        public int progress = 0;     //0～100

        public void SetProgress(int nProgress)
        {
            progress = Math.Max(0, Math.Min(100, nProgress));
        }
    }
}
