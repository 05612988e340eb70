/*
 * Returns a WriterBase for byte storage. It tries a gqj instance first and keeps it only if a
 * small write, read and clear test passes; otherwise it falls back to a ByteList. A probe that
 * fails or throws is disposed before falling back. Thread abort and interrupt exceptions are not
 * caught by the filter and propagate to the caller.
 */
using System;

namespace Aspose.Cells
{
    internal static class StorageProbe
    {
        public static WriterBase CreateStorage()
        {
            // The ByteList fallback is returned without running the self-test.
            return TryCreateVerified() ?? new ByteList();
        }

        private static WriterBase TryCreateVerified()
        {
            gqj storage = null;
            try
            {
                storage = new gqj();
                //进行基本功能测试
                if (!PassesSelfTest(storage))
                {
                    storage.Dispose();
                    return null;
                }
                return storage;
            }
            catch (Exception ex) when (!IsCritical(ex))
            {
                if (storage != null)
                {
                    storage.Dispose();
                }
                return null;
            }
        }

        /// <summary>
        /// 检查异常是否需要立即重新抛出
        /// </summary>
        /// <param name="ex">要检查的异常</param>
        /// <returns>如果异常需要重新抛出则返回true，否则返回false</returns>
        static bool IsCritical(Exception ex)
        {
            return ex is System.Threading.ThreadAbortException || ex is System.Threading.ThreadInterruptedException;
        }

        /// <summary>
        /// Writes three sample bytes at indexes 0 to 2, requires Count to be exactly 3, and reads
        /// each byte back for comparison. Clear must then bring Count to 0. Any mismatch returns
        /// false.
        /// </summary>
        static bool PassesSelfTest(WriterBase storage)
        {
            byte[] samples = new byte[3]
            {
                0,
                130,
                byte.MaxValue
            };
            for (int index = 0; index < samples.Length; index++)
            {
                byte value = samples[index];
                storage.WriteAt(index, ref value);
            }
            if (storage.Count != samples.Length)
            {
                return false;
            }
            for (int index = 0; index < samples.Length; index++)
            {
                byte stored;
                // Only the out value is checked; whatever ReadAt returns is ignored.
                storage.ReadAt(index, out stored);
                if (stored != samples[index])
                {
                    return false;
                }
            }
            //测试清零操作
            storage.Clear();
            if (storage.Count != 0)
            {
                return false;
            }
            return true;
        }
    }
}
