/*
 * Groups the message infos stored under one archive id together with its component info and its
 * size bookkeeping; both sizes start at -1.
 */
using Aspose.Cells.Protobufs;
using System.Collections.Generic;

namespace Aspose.Cells.Numbers13
{
    internal class TspArchiveInfo
    {
        internal TspComponentInfo TSPComponentInfo;
        internal int oriSize = -1;
        internal int Id;
        internal int size = -1;
        internal List<TspMessageInfo> tspMessageInfos;
        internal TspArchiveInfo()
        {
            tspMessageInfos = new List<TspMessageInfo>();
        }

        /// <summary>
        /// Returns the first message info whose Type equals the given type, or null. With remove
        /// set, it also takes that info out of the list, so a later call finds the next one of that
        /// type.
        /// </summary>
        internal TspMessageInfo GetMessageInfo(NumbersMessageType messageInfoType, bool remove)
        {
            for (int i = 0; i < this.tspMessageInfos.Count; i++)
            {
                TspMessageInfo archiveInfo = this.tspMessageInfos[i];
                if (archiveInfo.Type == (int)messageInfoType)
                {
                    if (remove)
                    {
                        this.tspMessageInfos.RemoveAt(i);
                    }
                    return archiveInfo;
                }
            }
            return null;
        }
        internal bool IsEmpty
        {
            get { return tspMessageInfos == null || tspMessageInfos.Count == 0; }
        }
    }
}
