/*
 * Hands out streams already held in MhtmlData entries, found by path suffix, instead of opening
 * files. CloseStream does nothing, so the streams stay open for later requests until
 * CloseAllImageStream closes them. MhtData must be set before either method runs.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace Aspose.Cells.HTML
{
    internal class StreamProviderZip : IStreamProvider
    {
        List<MhtmlData> _mhtData;

        #region IStreamProvider 成员

        public void InitStream(StreamProviderOptions options)
        {
            options.stream = GetInnerStream(options.DefaultPath);
        }

        public void CloseStream(StreamProviderOptions options)
        {
        }

        #endregion

        public List<MhtmlData> MhtData
        {
            get { return _mhtData; }
            set { _mhtData = value; }
        }

        /// <summary>
        /// 从内部流中获取
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        private Stream GetInnerStream(string key)
        {
            // The first entry whose Path ends with key is returned; entries with no Path are
            // skipped, and null means no match.
            foreach (MhtmlData mData in _mhtData)
            {
                if (mData.Path == null)
                {
                    continue;
                }
                else if (mData.Path.EndsWith(key))
                {
                    // Rewound on every request, so a stream handed out again is read from its
                    // start.
                    mData.imgStream.Seek(0, SeekOrigin.Begin);
                    return mData.imgStream;
                }
            }
            return null;
        }

        internal void CloseAllImageStream()
        {
            foreach (MhtmlData mData in _mhtData)
            {
                if (mData.imgStream != null)
                {
                    mData.imgStream.Close();
                }                
            }
        }
    }
}
