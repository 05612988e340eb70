/*
 * Stores the fields of one blip store entry; a new entry has JPEG for both blip types, tag 255 and
 * a reference count of 1.
 */
using System;
namespace Aspose.Cells.MsoDrawing
{
    using System;

    /// <summary>
    /// FBSE (File Blip Store Entry) 
    /// </summary>
    internal class FBSE
    {
        internal byte _btWin32;
        internal byte _btMacOS;
        internal byte[] _md5;
        internal short _tag;
        internal int _cRef;
        internal byte _usage;
        internal byte _unused2;
        internal byte _unused3;

        internal FBSE()
        {
            _btWin32 = MSOBlipType.JPEG;
            _btMacOS = MSOBlipType.JPEG;
            _tag = 255;
            _cRef = 1;
            _usage = 0;
            _unused2 = 0;
            _unused3 = 0;
        }

        internal void Copy(FBSE source)
        {
            _btWin32 = source._btWin32;
            _btMacOS = source._btMacOS;
            _tag = source._tag;
            // The reference count restarts at 0 rather than being copied. The digest is copied
            // into a new 16-byte array, so source._md5 must hold 16 bytes, which the constructor
            // does not set.
            _cRef = 0;
            _usage = source._usage;
            _unused2 = source._unused2;
            _unused3 = source._unused3;
            _md5 = new byte[16];
            System.Array.Copy(source._md5, 0, _md5, 0, 16);
        }
    }
}
