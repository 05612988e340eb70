/*
 * Describes one entry of an ODS package manifest: its media type, its full path inside the
 * package, optional encryption data, and a version and size that only some entry kinds carry.
 */
using System;
using Aspose.Cells.Encryption;

namespace Aspose.Cells.Ods.DataInfo
{
    class ODSManifest
    {
        /// <summary>
        /// Stays null unless a caller sets Crypto.
        /// </summary>
        ODSCrypto mCrypto = null;
        internal ODSCrypto Crypto
        {
            get { return this.mCrypto; }
            set { this.mCrypto = value; }
        }
        private string m_mediaTtype;
        internal string MediaTtype
        {
            get
            {
                return m_mediaTtype;
            }
            set
            {
                m_mediaTtype = value;
            }
        }
        private string m_fullPath;
        internal string FullPath 
        {
            get
            {
                return m_fullPath;
            }
            set
            {
                m_fullPath = value;
            }
        }
        /// <summary>
        /// 文件版本(chart)
        /// </summary>
        private string mVersion;
        /// <summary>
        /// 文件版本(chart)
        /// </summary>
        internal string Version 
        {
            get { return mVersion; }
            set { mVersion = value; }
        }
        /// <summary>
        /// 文件长度（word)
        /// </summary>
        private int mSize;
        /// <summary>
        /// 文件长度（word)
        /// </summary>
        internal int Size
        {
            get { return mSize; }
            set { mSize = value; }
        }

        /// <summary>
        /// The two-argument form leaves Version null and Size at -1.
        /// </summary>
        internal ODSManifest(string strMediaTtype, string strFullPath):this(strMediaTtype,strFullPath,null,-1)
        {
        }

        internal ODSManifest(string strMediaTtype, string strFullPath,string version,int size)
        {
            m_mediaTtype = strMediaTtype;
            m_fullPath = strFullPath;
            mVersion = version;
            mSize = size;
        }
    }
}
