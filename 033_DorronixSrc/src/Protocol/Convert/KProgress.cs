/*
 * Progress for a conversion task; SetProgress clamps the value, so 130 stores 100 and -5 stores 0.
 */
using System;

namespace Dorronix.Src.Protocol.Convert
{
    /// <summary>
    /// 进度
    /// </summary>
    class KProgress
    {
        public int progress = 0;     //0～100

        public void SetProgress(int nProgress)
        {
            progress = Math.Max(0, Math.Min(100, nProgress));
        }
    }
}
