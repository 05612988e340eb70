/*
 * Drains a queue of sized items on Refresh, rendering each one to its own numbered PNG file
 * derived from the configured output path. Refresh numbers the pages from 1 and passes each item
 * to SaveImage, which builds the file name, draws the item into a new image and saves it. The
 * listed exception types raised inside the loop are rewrapped as SystemException with the same
 * decoded message. AddCaption and CreateTextItem build a measured text block and attach it to an
 * item.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;

internal class ImageExportJob : IRefreshable2
{
    private BlockingQueue<SizedItem> queue;
    private string outputPath;
    private int attemptCount;
    public ImageExportJob(BlockingQueue<SizedItem> itemQueue, string path)
    {
        queue = itemQueue;
        outputPath = path;
    }
    public virtual void Refresh()
    {
        // The counter is reset on every call, so page numbers restart at 1; after n saved items,
        // GetAttemptCount returns n + 1.
        attemptCount = 1;
        try
        {
            SizedItem item = queue.Receive();
            // The first item whose IsEnabled returns true ends the loop, and that item is not
            // saved.
            while (!item.IsEnabled())
            {
                SaveImage(item, attemptCount);
                attemptCount = attemptCount + 1;
                Thread.Sleep(0);
                item = queue.Receive();
            }
        }
        catch (ThreadInterruptedException interrupted)
        {
            throw new SystemException(StringDecoder2.GetString(1581242458), interrupted);
        }
        catch (FileNotFoundException notFound)
        {
            throw new SystemException(StringDecoder2.GetString(1581242458), notFound);
        }
        catch (IOException ioError)
        {
            throw new SystemException(StringDecoder2.GetString(1581242458), ioError);
        }
        catch (InvalidOperationException opError)
        {
            throw new SystemException(StringDecoder2.GetString(1581242458), opError);
        }
        catch (SEHException nativeError)
        {
            throw new SystemException(StringDecoder2.GetString(1581242458), nativeError);
        }
    }
    public virtual void SaveImage(SizedItem item, int pageNumber)
    {
        int extensionStart = outputPath.LastIndexOf('.');
        // Only the part from the last '.' onward is dropped. For example, "out/report.pdf" with
        // page 3 gives "out/report3" followed by the decoded suffix.
        string basePath = extensionStart >= 0 ? outputPath.Substring(0, extensionStart) : outputPath;
        string fileName = basePath + pageNumber.ToString() + StringDecoder2.GetString(1580695772);
        using (ManagedImage image = new ManagedImage(item.GetRoundedWidth(), item.GetRoundedHeight()))
        using (GraphicsContext2 context = new GraphicsContext2(image))
        {
            context.InitializeTextQuality();
            ElementRenderer4 renderer = new ElementRenderer4(null);
            context.GetGraphics().InterpolationMode = InterpolationMode.HighQualityBicubic;
            renderer.Render(item, context.GetGraphics(), null);
            image.SaveAs(fileName, ImageKind2.Png);
        }
    }
    public int GetAttemptCount()
    {
        return attemptCount;
    }
    internal static int ScaleToDpi(int value)
    {
        // Multiplies by the pixel count UnitConversion gives for one point at 96 DPI, then rounds
        // to the nearest integer.
        return (int)Math.Round((double)(value * (float)UnitConversion.PointsToPixelsAtDpi(1d, 96d)));
    }
    internal virtual void AddCaption(SizedItem item)
    {
        // Places a 72-point italic caption in black, with no background, at (100, 100) after DPI
        // scaling. Its size comes from CreateTextItem's measurement.
        TextBlock2 caption = CreateTextItem(FontConfiguration.GetInstance().CreateFormat(StringDecoder2.GetString(1580728209), 72f, FontStyle.Italic), new ColorValue9(0, 0, 0), null, new PointF((float)ScaleToDpi(100), (float)ScaleToDpi(100)), StringDecoder2.GetString(1581190328));
        item.AddChild(caption);
    }
    public static TextBlock2 CreateTextItem(TextFont font, ColorValue9 foreground, ColorValue9 background, PointF position, string text)
    {
        TextMeasurer2 measurer = new TextMeasurer2();
        SizeF size = measurer.MeasureString(text, font);
        return new TextBlock2(font, foreground, background, position, text, size, 0f);
    }
}
