using System;
using System.IO;
using System.Drawing;

namespace Aspose.Cells.Internal.Rendering
{
    internal class MetafileEmfHeader
    {
        Rectangle mBounds;
        RectangleF mFrame;
        int mWidthDevPixels;
        int mHeightDevPixels;
        int mWidthDevMM;
        int mHeightDevMM;

        
        // Initializes a new instance of the MetafileEmfHeader class
        internal MetafileEmfHeader()
        {
        }

        internal void Read(System.IO.BinaryReader reader)
        {
            reader.ReadUInt32(); // 记录类型
            UInt32 offset = reader.ReadUInt32(); // 下一次记录偏移量

            // 外边界
            int left = reader.ReadInt32();
            int top = reader.ReadInt32();
            int right = reader.ReadInt32();
            int bottom = reader.ReadInt32();
            mBounds = Rectangle.FromLTRB(left, top, right, bottom);

            // 边界
            left = reader.ReadInt32();
            top = reader.ReadInt32();
            right = reader.ReadInt32();
            bottom = reader.ReadInt32();
            mFrame = RectangleF.FromLTRB(left, top, right, bottom);

            reader.ReadUInt32(); // 记录签名
            reader.ReadUInt32(); // 版本号

            reader.ReadUInt32(); // 文件长度
            reader.ReadUInt32(); // 记录个数
            reader.ReadUInt16(); // 显示列表对象个数

            reader.ReadUInt16(); // 未使用

            reader.ReadUInt32(); // 描述数组大小
            reader.ReadUInt32(); // 描述数组偏移量
            reader.ReadUInt32(); // 调色板对象个数

            mWidthDevPixels = reader.ReadInt32();
            mHeightDevPixels = reader.ReadInt32();
            mWidthDevMM = reader.ReadInt32();
            mHeightDevMM = reader.ReadInt32();

            mFrame = new RectangleF(HundredsMmToPixels(mFrame.X, mWidthDevMM, mWidthDevPixels),
            HundredsMmToPixels(mFrame.Y, mHeightDevMM, mHeightDevPixels),
            HundredsMmToPixels(mFrame.Width, mWidthDevMM, mWidthDevPixels),
            HundredsMmToPixels(mFrame.Height, mHeightDevMM, mHeightDevPixels));

            reader.BaseStream.Position = offset;
        }

        private int HundredsMmToPixels(float value)
        {
            return (int)Math.Round(value * mWidthDevPixels / (mWidthDevMM * 100F));
        }

        // Converts a value that is in hundredths of a millimeter to the equivalent in pixels
        private int HundredsMmToPixels(float value, int mmInDevice, int pixelInDevice)
        {
            return (int)Math.Round(value * pixelInDevice / (mmInDevice * 100F));
        }

        // Gets a rectangle that bounds the device units that were used to take the picture
        internal Rectangle Bounds
        {
            get { return mBounds; }
        }

        // Gets a rectangle that specifies the dimensions of the metafile picture    
        internal RectangleF Frame
        {
            get { return mFrame; }
        }

        // Gets the horizontal resolution in pixels of the device on which the file was constructed
        internal float HorizontalResolution
        {
            get { return (float)(mWidthDevPixels / (mWidthDevMM / 25.4)); }
        }

        // Gets the vertical resolution in pixels of the device on which the file was constructed
        internal float VerticalResolution
        {
            get { return (float)(mHeightDevPixels / (mHeightDevMM / 25.4)); }
        }
    }
}
