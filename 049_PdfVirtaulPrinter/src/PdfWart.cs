/*
 * Puts a half-transparent text watermark, turned 45 degrees and centred, on every page of a PDF
 * file and saves the result to a second file. Constructing the class loads the license file once
 * per process through a static flag. PdfAddWater signals its result by returning 1 or 0 instead of
 * throwing.
 */
using System;
using System.IO;
using System.Drawing;
using DraneZo;
using DraneZo.Facades;
using Color = System.Drawing.Color;

internal class PdfWart
{
    /// <summary>
    /// Set only after SetLicense succeeds, so a failed load is tried again by the next constructor
    /// call.
    /// </summary>
    static bool bInitAspose = false;

    public PdfWart()
    {
        License();
    }
    //内存回收
    public static void memoryDispose(object objClass)
    {
        System.GC.Collect();
        System.GC.SuppressFinalize(objClass);

    }
    /// <summary>
    /// 加文字水印
    /// </summary>
    /// <param name="filesPath">源文件</param>
    /// <param name="outFile">输出文件</param>
    /// <param name="filePwd">文件密码</param>
    /// <param name="waterTxt"></param>
    /// <param name="rgb">文字颜色</param>
    /// <param name="size"></param>
    /// <param name="fontName"></param>
    /// <returns></returns>
    public int PdfAddWater(string filesPath, string outFile, string filePwd, string waterTxt, Color rgb, float size, string fontName)
    {
        Document doc = null;
        try
        {
            if (!File.Exists(filesPath))
            {
                Console.WriteLine("文件不存在");
                return 0;
            }
            // A null password is passed as an empty string.
            doc = new Document(filesPath, string.IsNullOrEmpty(filePwd) ? "" : filePwd);
            int maxPages = doc.Pages.Count;
            TextStamp txStamp = null;
            if (!string.IsNullOrEmpty(waterTxt))
            {
                Color col = rgb;
                FormattedText _text;
                // If the named font cannot be used, the text is built with Helvetica instead.
                try
                {
                    _text = new FormattedText(waterTxt, col, Color.Transparent, fontName, EncodingType.Identity_h, true, size);
                }
                catch (Exception)
                {
                    _text = new FormattedText(waterTxt, col, Color.Transparent, DraneZo.Facades.FontStyle.Helvetica, EncodingType.Identity_h, true, size);
                }
                txStamp = new TextStamp(_text);
                txStamp.Opacity = 0.5;
                txStamp.RotateAngle = 45;
                txStamp.HorizontalAlignment = HorizontalAlignment.Center;
                txStamp.VerticalAlignment = VerticalAlignment.Center;
            }
            //循环每一页
            for (int i = 1; i <= maxPages; i++)
            {
                try
                {
                    doc.Pages[i].AddStamp(txStamp);
                }
                catch
                {
                    continue;
                }
                // 手动内存回收
                memoryDispose(this);
            }
            // The document is disposed here after saving and again in the finally block.
            doc.Save(outFile);
            doc.FreeMemory();
            doc.Dispose();

            // 手动内存回收
            memoryDispose(this);
            // Returns 1 after saving; returns 0 when the source is missing or any step throws.
            return 1;
        }
        catch (Exception ex)
        {
            // DateTime.Today carries only the date, so the log line has no time of day.
            Console.WriteLine(string.Format("{0}：TOTEXT：{1}{2}", System.DateTime.Today, ex.Message, ex.StackTrace));
            return 0;
        }
        finally
        {
            if (doc != null)
            {
                doc.Dispose();
            }
        }
    }
    #region ======= 配置文件 ========
    /// <summary>
    /// 加载加密文件
    /// </summary>
    public static void License()
    {
        if (!bInitAspose)
        {
            //加载加密文件
            string lPath = System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Aspose.Total.lic");
            try
            {
                DraneZo.License license = new DraneZo.License();
                license.SetLicense(lPath);
                bInitAspose = true;
            }
            catch (Exception ex)
            {
                Console.WriteLine(string.Format("{0}：加载证书时：{1}{2}", System.DateTime.Today, ex.Message, ex.StackTrace));
            }

        }
    }
    #endregion
}
