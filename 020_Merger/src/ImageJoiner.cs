using GalnoRas.Merger.Domain.Settings;
using GalnoRas.Merger.Exceptions;
using GalnoRas.Merger.Joiner;
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using Imaging = SelneNo;
using FileFormats = SelneNo.FileFormats;
using ImageOptions = SelneNo.ImageOptions;

internal sealed partial class ImageJoiner : IItemSelector
{
    /// <summary>
    /// Join images into the target image.
    /// </summary>
    /// <param name="parts">Image documents for joining.</param>
    /// <param name="joinItemsDescription">Join items description.</param>
    /// <returns></returns>
    public LoadSettings SelectItem(List<LoadSettings> parts, RenderOptions joinItemsDescription)
    {
        // Sorting must come first: SplitIntoGroups starts a group only when the key differs from
        // the group's first item, so unsorted input would break one row into several groups.
        this.SortItems(parts, joinItemsDescription.GetLayout());
        // For example, JoinByRowsFirst with positions 0, 0, 1 gives the groups [a, b] and [c].
        List<List<LoadSettings>> rows = SplitIntoGroups(parts, joinItemsDescription.GetLayout());
        List<LoadSettings> resultParts = new List<LoadSettings>();
        foreach (List<LoadSettings> row in rows)
        {
            // Each group is joined along the layout direction.
            resultParts.Add(JoinGroup(row, joinItemsDescription.GetLayout(), joinItemsDescription));
        }
        // The joined groups are then combined across the other direction, so [ab, c] is joined
        // opposite to how a and b were.
        JoinDirection resultJoinBy = GetOppositeDirection(joinItemsDescription.GetLayout());
        return JoinGroup(resultParts, resultJoinBy, joinItemsDescription);
    }

    /// <summary>
    /// Sorts the list of documents in defined order.
    /// </summary>
    /// <param name="parts">Image documents.</param>
    /// <param name="joinBy"></param>
    internal void SortItems(List<LoadSettings> parts, JoinDirection joinBy)
    {
        // Sorts the caller's list in place.
        switch (joinBy)
        {
            case JoinDirection.JoinByRowsFirst:
                // List.Sort is not stable, so parts with equal combined indexes may change their
                // relative order.
                parts.Sort(new Comparison<LoadSettings>(ImageJoiner.CompareByRows));
                break;
            case JoinDirection.JoinByColumnFirst:
                parts.Sort(new Comparison<LoadSettings>(ImageJoiner.CompareByColumns));
                break;
            default:
                throw new GalnoRasMergerException(string.Format(ResourceStrings.GetString(-1934669970), (object)joinBy));
        }
    }

    /// <summary>
    /// Splits the list of documents into lists according join type.
    /// </summary>
    /// <param name="parts">Image documents.</param>
    /// <param name="joinBy"></param>
    /// <returns></returns>
    internal List<List<LoadSettings>> SplitIntoGroups(List<LoadSettings> parts, JoinDirection joinBy)
    {
        // first image of the current row or column
        LoadSettings firstRow = null;

        // result lists.
        List<LoadSettings> row = new List<LoadSettings>();
        List<List<LoadSettings>> rows = new List<List<LoadSettings>>();

        // The first group is added before the loop; the first image never starts a new one because
        // firstRow was just set to it. Empty input yields one empty group.
        rows.Add(row);

        bool startNew;

        // join documents to rows depending on join type.

        foreach (LoadSettings image in parts)
        {
            // detect first image as first joined document
            if (firstRow == null)
            {
                firstRow = image;
            }

            switch (joinBy)
            {
                case JoinDirection.JoinByRowsFirst:
                    // indicates that the image is joined to the next new row.
                    startNew = firstRow.GetPosition() != image.GetPosition();
                    break;

                case JoinDirection.JoinByColumnFirst:
                    // indicates that the image is joined at the next new column.
                    startNew = firstRow.GetLimit() != image.GetLimit();
                    break;
                default:
                    throw new GalnoRasMergerException(string.Format(ResourceStrings.GetString(-1934669970), (object)joinBy));
            }

            if (startNew)
            {
                // create new row.
                row = new List<LoadSettings>();
                rows.Add(row);

                // remember a first joined image for the next rows.
                firstRow = image;
            }

            row.Add(image);
        }

        return rows;
    }

    /// <summary>
    /// Join a row or a column to one.
    /// </summary>
    /// <param name="parts">Parts of a row or a column.</param>
    /// <param name="joinBy"></param>
    /// <param name="settings"></param>
    /// <returns></returns>
    internal static LoadSettings JoinGroup(List<LoadSettings> parts, JoinDirection joinBy, RenderOptions settings)
    {
        // Requires at least one part; a single part is returned as is, without being re-encoded.
        if (parts.Count > 1)
        {
            return JoinImages(parts, joinBy, settings);
        }
        // single part - nothing more to join
        return parts[0];
    }

    /// <summary>
    /// Joins the parts to one document.
    /// </summary>
    /// <param name="parts">Parts that need to be joined into one.</param>
    /// <param name="joinBy">Initial direction of joining. Used for building order.</param>
    /// <param name="settings"></param>
    /// <returns></returns>
    internal static LoadSettings JoinImages(List<LoadSettings> parts, JoinDirection joinBy, RenderOptions settings)
    {
        var info = new JoinLayoutState()
        {
            JoinMode = joinBy
        };

        // the stream that receives the result image
        Stream outStream = new MemoryStream();

        // sizes of result image

        // zeroing
        info.Height = 0;
        info.Width = 0;
        info.OffsetX = 0;
        info.OffsetY = 0;

        //list of all images
        List<ImageJoinItem> images = new List<ImageJoinItem>();
        List<Imaging.Image> loaded = new List<Imaging.Image>();

        var passwordInfo = new StringBuilder();

        // load all images and measure the result size
        foreach (LoadSettings part in parts)
        {
            // All images are loaded before the canvas exists because its size depends on every one
            // of them.
            images.Add(LoadImage(part, loaded));
        }
        // Width and Height must be final before Image.Create below.
        images.ForEach(info.Measure);

        // the image that contains the result
        Imaging.Image image = Imaging.Image.Create(LoadOptionsFactory.CreateImageOptions(settings.GetFormat(), outStream), info.Width, info.Height);
        LoadSettings joinedFile = null;
        try
        {
            var graph = new JoinCanvasState();
            graph.State = info;

            // access to graphics context
            graph.Canvas = new Imaging.Graphics(image);

            // Converted through ARGB so the alpha channel of the background is kept.
            Imaging.Color color = Imaging.Color.FromArgb(settings.GetBackground().ToArgb());
            // Areas that no image covers, such as beside a shorter image in a row, keep this
            // background.
            graph.Canvas.Clear(color);
            images.ForEach(graph.Draw);
            // The picture is written to outStream, which the creation options were built with.
            image.Save();
        }
        finally
        {
            if (image != null)
                image.Dispose();
            loaded.ForEach(i => i.Dispose());
        }
        // Rewound so the result is read from its start.
        outStream.Position = 0;
        joinedFile = new LoadSettings(outStream);
        joinedFile.SetPassword(passwordInfo.ToString());
        return joinedFile;
    }

    /// <summary>
    /// Check the sorting order.
    /// </summary>
    /// <param name="a">First image.</param>
    /// <param name="b">Second image.</param>
    /// <returns>Boolean value.</returns>
    private static int CompareByRows(LoadSettings a, LoadSettings b)
    {
        // only combined index provides a proper sorting order
        int aIdx = CombineIndex(a.GetPosition(), a.GetLimit(), 0x186a0); // 100,000
        int bIdx = CombineIndex(b.GetPosition(), b.GetLimit(), 0x186a0); // 100,000

        if (aIdx < bIdx)
            return -1;
        if (aIdx > bIdx)
            return +1;
        return 0;
    }

    /// <summary>
    /// Check the sorting order.
    /// </summary>
    /// <param name="a">First image.</param>
    /// <param name="b">Second image.</param>
    /// <returns>Boolean value.</returns>
    private static int CompareByColumns(LoadSettings a, LoadSettings b)
    {
        // only combined index provides a proper sorting order
        int aIdx = CombineIndex(a.GetLimit(), a.GetPosition(), 0x186a0); // 100,000
        // The key order is the reverse of CompareByRows: limit first, then position.
        int bIdx = CombineIndex(b.GetLimit(), b.GetPosition(), 0x186a0); // 100,000

        if (aIdx < bIdx)
            return -1;
        if (aIdx > bIdx)
            return +1;
        return 0;
    }

    /// <summary>
    /// Calculate index using columnIndex and rowIndex with defined multiplier.
    /// </summary>
    /// <param name="columnIndex">Index of column from zero.</param>
    /// <param name="rowIndex">Index of row from zero.</param>
    /// <param name="multiplier">Multiplier to calculate.</param>
    /// <returns>Index.</returns>
    private static int CombineIndex(int columnIndex, int rowIndex, int multiplier)
    {
        // With multiplier 100,000, indexes (3, 5) give 300,005.
        return multiplier * columnIndex + rowIndex;
    }

    /// <summary>
    /// Sums or searches max value depending on sum parameter.
    /// </summary>
    /// <param name="a">Param a.</param>
    /// <param name="b">Param b.</param>
    /// <param name="sum">Indicates that the sum is calculated.</param>
    /// <returns>Sum or  max value.</returns>
    private static int CombineSize(int a, int b, bool sum)
    {
        // Sums along one axis and takes the maximum on the other: sizes 200 and 300 give 500 or
        // 300.
        if (!sum)
            return Math.Max(a, b);
        else
            return b + a;
    }

    /// <summary>
    /// Changes the join by type to the opposite value.
    /// </summary>
    /// <param name="joinBy">Join type.</param>
    /// <returns>The opposite join type.</returns>
    private static JoinDirection GetOppositeDirection(JoinDirection joinBy)
    {
        switch (joinBy)
        {
            case JoinDirection.JoinByRowsFirst:
                return JoinDirection.JoinByColumnFirst;
            case JoinDirection.JoinByColumnFirst:
                return JoinDirection.JoinByRowsFirst;
            default:
                throw new System.ArgumentException(string.Format(ResourceStrings.GetString(-1934669970), joinBy));
        }
    }

    /// <summary>
    /// Conctructs the image accoding to file information.
    /// </summary>
    /// <param name="fileInfo">File information.</param>
    /// <returns>The image.</returns>
    private static ImageJoinItem LoadImage(LoadSettings fileInfo, List<Imaging.Image> loaded)
    {
        // Rewound because the stream may already have been read.
        fileInfo.GetStream().Position = 0;

        Imaging.Image img = Imaging.Image.Load(fileInfo.GetStream());
        loaded.Add(img);
        if (img is FileFormats.Tiff.TiffImage)
        {
            var tiff = img as FileFormats.Tiff.TiffImage;
            // For TIFF the mode is used as the frame index; an index outside the frame list
            // throws. Other formats keep their default frame.
            tiff.ActiveFrame = tiff.Frames[fileInfo.GetMode()];
        }
        return new ImageJoinItem(img, fileInfo.GetPassword());
    }

    /// <summary>
    /// Encapsulate join item tempoarary values are used for join outcome calculation.
    /// </summary>
    private sealed partial class JoinLayoutState
    {
        // height of the result image
        public int Height;

        public JoinDirection JoinMode;

        // width of the result image
        public int Width;

        public int OffsetX;

        public int OffsetY;
    }

    /// <summary>
    /// Encapsulate joining process.
    /// </summary>
    private sealed partial class JoinCanvasState
    {
        public Imaging.Graphics Canvas;
        public JoinLayoutState State;
    }
}
