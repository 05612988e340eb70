using System;
using System.Drawing;
using System.Drawing.Printing;
using System.Drawing.Imaging;
using Aspose.Cells.Internal.Porting;

namespace Aspose.Cells.Internal.Rendering.TrueType
{
    /// <summary>
    /// Fields of the OS/2 table, in file order.
    /// </summary>
    class FontMetrics
    {
        internal readonly UInt16 version; //version Version OS/2 表版本（0x0000 或 0x0001）
        internal readonly Int16 xAvgCharWidth;//xAvgCharWidth Int16 平均字符宽度
        internal readonly UInt16 usWeightClass;//usWeightClass UInt16 字体的视觉粗重量（“粗体”），在 0 到 1000（包括）之间
        internal readonly UInt16 usWidthClass;//usWidthClass UInt16  字体的视觉宽度（“缩放”或“快速”）
        internal readonly UInt16 fsType;//fsType UInt16  定义内嵌字体许可权限的类型字段
        internal readonly Int16  ySubscriptXSize;//ySubscriptXSize Int16 建议下标字符 x 宽度。
        internal readonly Int16  ySubscriptYSize;//ySubscriptYSize Int16 为下标字符测量的字符高度 
        internal readonly Int16  ySubscriptXOffset;//ySubscriptXOffset Int16 为下标字符测量的图形尖端和读数尖端之间的水平偏移量
        internal readonly Int16  ySubscriptYOffset;//ySubscriptYOffset Int16 为下标字符测量的图形尖端和读数尖端之间的垂直偏移量
        internal readonly Int16  ySuperscriptXSize;//ySuperscriptXSize Int16 建议上标字符 x 宽度
        internal readonly Int16  ySuperscriptYSize;//ySuperscriptYSize Int16 为上标字符测量的字符高度
        internal readonly Int16  ySuperscriptXOffset;//ySuperscriptXOffset Int16 为上标字符测量的图形尖端和读数尖端之间的水平偏移量
        internal readonly Int16  ySuperscriptYOffset;//ySuperscriptYOffset Int16 为上标字符测量的图形尖端和读数尖端之间的垂直偏移量
        internal readonly Int16  yStrikeoutSize;//yStrikeoutSize Int16 删除线笔画的宽度（以 FUnits 表示）
        internal readonly Int16  yStrikeoutPosition;//yStrikeoutPosition Int16 删除线笔画顶部相对于基线的位置（以 FUnits 表示）
        internal readonly Int16  sFamilyClass;//sFamilyClass Int16  字体系列类和字体子类。请参阅下列位字段列表。
        internal readonly byte[] panose;//Panose UInt8[10] 此方案可帮助区分字体之间存在巨大视觉差异但是分析与下列 ulUnicodeRange 字段无关的字符集的字体
        internal readonly UInt32 ulUnicodeRange1;//ulCharRange1 UInt32 UCS-4 范围包含字符集中至少一个字符。每个位表示由 UCS-4 定义的多语言子集，且始于最低有效位。
        internal readonly UInt32 ulUnicodeRange2;//ulCharRange2 UInt32 UCS-4 范围包含字符集中至少一个字符。每个位表示由 UCS-4 定义的多语言子集，且始于最低有效位。
        internal readonly UInt32 ulUnicodeRange3;//ulCharRange3 UInt32 UCS-4 范围包含字符集中至少一个字符。每个位表示由 UCS-4 定义的多语言子集，且始于最低有效位。
        internal readonly UInt32 ulUnicodeRange4;//ulCharRange4 UInt32 UCS-4 范围包含字符集中至少一个字符。每个位表示由 UCS-4 定义的多语言子集，且始于最低有效位。
        internal readonly byte[] achVendID;//achVendID Bytes[4]  供应商标识
        internal readonly UInt16 fsSelection;//fsSelection UInt16  位掩码，含有关字体的参数信息。
        internal readonly UInt16 usFirstCharIndex;//usFirstCharIndex UInt16 具有字符映射的最低 Unicode 代码点的代码页编码索引
        internal readonly UInt16 usLastCharIndex;//usLastCharIndex UInt16 具有字符映射的最高 Unicode 代码点的代码页编码索引
        internal readonly Int16  sTypoAscender;//sTypoAscender Int16 典排印版升部
        internal readonly Int16  sTypoDescender;//sTypoDescender Int16 典排印版降部
        internal readonly Int16  sTypoLineGap;//sTypoLineGap Int16 排印的建议行距
        internal readonly UInt16 usWinAscent;//usWinAscent UInt16 Windows 呈现机制为典型排印格式应占用的升部。
        internal readonly UInt16 usWinDescent;//usWinDescent UInt16 Windows 呈现机制为典型排印格式应占用的降部。
        internal readonly UInt32 ulCodePageRange1;//ulCodePageRange1 UInt32 指示字体支持哪些代码页。
        internal readonly UInt32 ulCodePageRange2;//ulCodePageRange2 UInt32 指示字体支持哪些代码页。
        internal readonly Int16  sxHeight;//sxHeight Int16  测量字母 x 小写字母顶点的高度（度量从基线到字母 x 顶点）
        internal readonly Int16  sCapHeight;//sCapHeight Int16 测量大写字母高度的度量（从基线到字母 H 大写字母顶点）
        internal readonly UInt16 usDefaultChar;//usDefaultChar UInt16 默认用于访问字体中不存在的字符。（通常为空格或下划线）
        internal readonly UInt16 usBreakChar;//usBreakChar UInt16 用于对齐自动换行文本的默认 Unicode 字符。
        internal readonly UInt16 usMaxContext;//usMaxContext UInt16 size OpenType 2.0：组成最长 lookup 的看上去最大的字符数。 

        /// <summary>
        /// Bit 0 of fsSelection gives Italic, bit 1 Underline, bit 4 Strikeout and bit 5 Bold.
        /// usWeightClass is not consulted. For example, 0x21 gives Bold | Italic.
        /// </summary>
        internal FontStyle Style
        {
            get
            {
                FontStyle result = FontStyle.Regular;
                result |= ((fsSelection & 0x1) != 0 ? FontStyle.Italic : 0);
                result |= ((fsSelection & 0x2) != 0 ? FontStyle.Underline : 0);
                result |= ((fsSelection & 0x10) != 0 ? FontStyle.Strikeout : 0);
                result |= ((fsSelection & 0x20) != 0 ? FontStyle.Bold : 0);

                return result;
            }
        }

        /// <summary>
        /// The reader must be at the start of the table. The 78 bytes through usWinDescent are
        /// required, and a failed read there propagates to the caller.
        /// </summary>
        internal FontMetrics(BigEndianBinaryReader reader)
        {
            version = reader.ReadUInt16();
            xAvgCharWidth = reader.ReadInt16();
            usWeightClass = reader.ReadUInt16();
            usWidthClass = reader.ReadUInt16();
            fsType = reader.ReadUInt16();
            ySubscriptXSize = reader.ReadInt16();
            ySubscriptYSize = reader.ReadInt16();
            ySubscriptXOffset = reader.ReadInt16();
            ySubscriptYOffset = reader.ReadInt16();
            ySuperscriptXSize = reader.ReadInt16();
            ySuperscriptYSize = reader.ReadInt16();
            ySuperscriptXOffset = reader.ReadInt16();
            ySuperscriptYOffset = reader.ReadInt16();
            yStrikeoutSize = reader.ReadInt16();
            yStrikeoutPosition = reader.ReadInt16();
            sFamilyClass = reader.ReadInt16();
            panose = reader.ReadBytes(10);
            ulUnicodeRange1 = reader.ReadUInt32();
            ulUnicodeRange2 = reader.ReadUInt32();
            ulUnicodeRange3 = reader.ReadUInt32();
            ulUnicodeRange4 = reader.ReadUInt32();
            achVendID = reader.ReadBytes(4);
            fsSelection = reader.ReadUInt16();
            usFirstCharIndex = reader.ReadUInt16();
            usLastCharIndex = reader.ReadUInt16();
            sTypoAscender = reader.ReadInt16();
            sTypoDescender = reader.ReadInt16();
            sTypoLineGap = reader.ReadInt16();
            usWinAscent = reader.ReadUInt16();
            usWinDescent = reader.ReadUInt16();

            // Later table versions add these fields. Any that are absent stay 0.
            UInt32 codePageRange1 = 0;
            UInt32 codePageRange2 = 0;
            Int16 sxHeight =0;
            Int16 sCapHeight = 0;
            UInt16 defaultChar = 0;
            UInt16 breakChar = 0;
            UInt16 maxContext=0;
            // Values read before a failure are kept and the rest stay 0. For example, an 86-byte
            // table yields both code page ranges and zeros from sxHeight on.
            try
            {
                codePageRange1 = reader.ReadUInt32();
                codePageRange2 = reader.ReadUInt32();
                sxHeight = reader.ReadInt16();
                sCapHeight = reader.ReadInt16();
                defaultChar = reader.ReadUInt16();
                breakChar = reader.ReadUInt16();
                maxContext = reader.ReadUInt16();
            }
            catch
            {
                //extend won't be read
            }
            ulCodePageRange1 = codePageRange1;
            ulCodePageRange2 = codePageRange2;
            this.sxHeight = sxHeight;
            this.sCapHeight = sCapHeight;
            usDefaultChar = defaultChar;
            usBreakChar = breakChar;
            usMaxContext = maxContext;
        }
    }
}
