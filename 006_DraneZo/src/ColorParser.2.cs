/*
 * Turns a comma-separated color spec into a System.Drawing.Color through an ICC profile.
 * ParseColorSpec strips two substrings and splits on commas. It takes the fourth field as a color
 * space name and finds that name's node through the resource loader. The node's source text and
 * profile name form a file path, and a ColorTransform loads that profile to map the color
 * components. Any failed step returns Gray.
 */
using System.Drawing;
using System.Runtime.InteropServices;

/// <summary>颜色工具类，用于处理颜色相关的操作</summary>
internal static class ColorParser
{
    /// <summary>解析颜色字符串</summary>
    internal static System.Drawing.Color ParseColorSpec(string colorString, ActionBase3 resourceLoader)
    {
        // 清理颜色字符串
        char[] separators = new[] { ',' };
        // Both removals happen before splitting, but the later branch choice tests the lowered
        // original string, not this cleaned one.
        string cleanString = colorString.Replace(StringTable5.Lookup(-844699814), string.Empty)
            .Replace(StringTable5.Lookup(-844758521), string.Empty);

        // 分割颜色值部分
        var parts = cleanString.Split(separators);
        
        // 检查格式是否合法
        if (parts.Length < 4)
        {
            // With fewer than four fields there is no color space name to read, so Gray is
            // returned before any lookup.
            return System.Drawing.Color.Gray;
        }
        
        // 获取颜色空间名称
        string colorSpace = parts[3].Trim().Replace(StringTable5.Lookup(-844751025), string.Empty);
        
        // 从资源加载器获取颜色空间对象
        var colorSpaceObj = DocumentLoader2.FindNodeByAttribute(
            resourceLoader,
            StringTable5.Lookup(-844699977),
            StringTable5.Lookup(-844699837),
            colorSpace);
            
        // 如果找到颜色空间对象
        if (colorSpaceObj != null)
        {
            // 获取ICC配置文件路径
            string iccProfilePath = ((colorSpaceObj as KeywordToken06).cqmk[StringTable5.Lookup(-844728649)] as ImageLoader).ancr;
                
            // 组合完整的ICC配置文件路径
            string profilePath = colorSpaceObj.cqmj.SourceText + StringTable5.Lookup(-844751177) + iccProfilePath;
            // A profile path that does not exist on disk gives Gray instead of loading the
            // profile.
            if (!System.IO.File.Exists(profilePath))
            {
                return System.Drawing.Color.Gray;
            }
            
            var profile = new ColorTransform(true);
            profile.axra(profilePath);
            var outputColor = new double[0];
            
            // 根据颜色类型解析
            if (StreamCopier.bequ(colorString.ToLower(), StringTable5.Lookup(-844699797), true))
            {
                // 处理RGB颜色
                outputColor = new double[3];
                // ToRgbColor chooses how to read the fields from the color space name: fields 4 to
                // 6 as integers for one name, or fields 4 to 7 as CMYK fractions for the other.
                var rgbColor = ToRgbColor(parts, colorSpace);
                
                var srcColor = new double[] 
                { 
                    rgbColor.R, 
                    rgbColor.G, 
                    rgbColor.B 
                };
                
                // After axrb fills outputColor, each channel is multiplied by 255 and floored, so
                // 0.5 becomes 127 and 1.0 becomes 255, with alpha fixed at 255.
                profile.axrb(srcColor, outputColor);
                
                // 将近似的颜色数据转换回RGB
                return System.Drawing.Color.FromArgb(
                    255,
                    System.Convert.ToInt32(System.Math.Floor(outputColor[0] * 255d)), 
                    System.Convert.ToInt32(System.Math.Floor(outputColor[1] * 255d)),
                    System.Convert.ToInt32(System.Math.Floor(outputColor[2] * 255d)));
            }
            else if (StreamCopier.bequ(colorString.ToLower(), StringTable5.Lookup(-844699899), true))
            {
                // 处理CMYK颜色
                outputColor = new double[3];
                
                // This branch converts fields 4 to 7 straight to doubles, so the spec must carry
                // at least eight comma-separated fields.
                var srcColor = new double[]
                {
                    System.Convert.ToDouble(parts[4]),
                    System.Convert.ToDouble(parts[5]), 
                    System.Convert.ToDouble(parts[6]),
                    System.Convert.ToDouble(parts[7])
                };
                
                profile.axrb(srcColor, outputColor);
                
                // 将近似的颜色数据转换回RGB
                return System.Drawing.Color.FromArgb(
                    255,
                    System.Convert.ToInt32(System.Math.Floor(outputColor[0] * 255d)), 
                    System.Convert.ToInt32(System.Math.Floor(outputColor[1] * 255d)),
                    System.Convert.ToInt32(System.Math.Floor(outputColor[2] * 255d)));
            }
        }
        
        return System.Drawing.Color.Gray;
    }

    /// <summary>解析特定颜色模式的颜色</summary>
    private static System.Drawing.Color ToRgbColor(string[] colorParts, string mode)
    {
        if (mode.ToLower().Equals(StringTable5.Lookup(-844699797)))
        {
            return System.Drawing.Color.FromArgb(
                System.Convert.ToInt32(colorParts[4]),
                System.Convert.ToInt32(colorParts[5]),
                System.Convert.ToInt32(colorParts[6]));
        }
        else if (mode.ToLower().Equals(StringTable5.Lookup(-844699899)))
        {
            // Each field is divided by 255, so a field of 255 becomes 1 and a field of 51 becomes
            // 0.2.
            float c = (float)System.Convert.ToDecimal(colorParts[4]) / 255.0f;
            float m = (float)System.Convert.ToDecimal(colorParts[5]) / 255.0f;
            float y = (float)System.Convert.ToDecimal(colorParts[6]) / 255.0f;
            float k = (float)System.Convert.ToDecimal(colorParts[7]) / 255.0f;
            
            // CMYK转RGB的计算
            float r = c * (1 - k) + k;
            float g = m * (1 - k) + k;
            float b = y * (1 - k) + k;
            
            // Example: c 0.2 with k 0.5 gives 0.2·0.5+0.5 = 0.6, then (1−0.6)·255+0.5 = 102.5,
            // which Floor turns into 102; adding 0.5 makes Floor act as rounding.
            r = (1.0f - r) * 255.0f + 0.5f;
            g = (1.0f - g) * 255.0f + 0.5f;
            b = (1.0f - b) * 255.0f + 0.5f;
            
            return System.Drawing.Color.FromArgb(
                System.Convert.ToInt32(System.Math.Floor((double)r)),
                System.Convert.ToInt32(System.Convert.ToInt32(System.Math.Floor((double)g))),
                System.Convert.ToInt32(System.Math.Floor((double)b)));
        }

        // A mode name matching neither string yields Gray.
        return System.Drawing.Color.Gray;
    }

    /// <summary>
    /// Sequential layout keeps the fields in declaration order, and with CharSet.Unicode, FileName
    /// marshals as an inline buffer of 260 UTF-16 characters.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    public struct LogColorSpace
    {
        public int Signature;

        public int Version;

        public int Size;

        public int ColorSpaceType;

        public int Intent;

        public int GammaRed;

        public int GammaGreen;

        public int GammaBlue;

        public ColorParser.CieXyzTriple Endpoints;

        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
        public string FileName;
    }

    /// <summary>用于表示三维坐标</summary>
    public struct CieXyz
    {
        /// <summary>X坐标</summary>
        public int X;

        /// <summary>Y坐标</summary>
        public int Y;

        /// <summary>Z坐标</summary>
        public int Z;
    }

    /// <summary>处理程序委托</summary>
    public delegate bool ColorEnumCallback(uint arg1, uint arg2, int arg3);

    public struct CieXyzTriple
    {
        public ColorParser.CieXyz Red;

        public ColorParser.CieXyz Green;

        public ColorParser.CieXyz Blue;
    }

    public struct ColorSpaceEntry
    {
        public uint Flags;
        
        public string Label;

        public uint Length;
    }
}
