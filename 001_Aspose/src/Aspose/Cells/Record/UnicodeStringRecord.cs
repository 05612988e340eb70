/*
 * Encodes a string as a length-prefixed UTF-16 byte array, built once in the constructor and
 * exposed through BytesData.
 */
using System;
using System.Text;
namespace Aspose.Cells.Record
{
    /// <summary>
    /// 创建16位字节字符串（unicode字符串）
    /// </summary>
    internal class UnicodeStringRecord
    {
        //length of string
        private Int16 length;
        internal byte[] BytesData { get { return bytesData; } }
        //byte array of string data
        private byte[] bytesData;
        //字节数据仅为16位字符串提供
        private byte optionFlag = 0x0;


        [Aspose.Cells.Internal.Porting.JavaThrows(true)]
        internal UnicodeStringRecord(string strData)
        {
            this.length = (short)strData.Length;
            this.ConvertData(strData);
        }
        [Aspose.Cells.Internal.Porting.JavaThrows(true)]
        private void ConvertData(string strData)
        {
            byte[] tempBytes = System.Text.Encoding.Unicode.GetBytes(strData);
            this.optionFlag = (byte)0x1;//指定随后的字符串字符的长度以及它们是否适合单个字节
            // The layout is a 2-byte character count, the flag byte 0x01, then the UTF-16LE
            // characters, so "AB" gives 7 bytes: 02 00 01 41 00 42 00.
            bytesData = new byte[tempBytes.Length + 3];
            Array.Copy(BitConverter.GetBytes((ushort)strData.Length), 0, bytesData, 0, 2);
            bytesData[2] = this.optionFlag;
            Array.Copy(tempBytes, 0, bytesData, 3, tempBytes.Length);

        }


    }
}
