/*
 * Holds one image's bytes together with the diagram foreign-data blocks that display them. Writing
 * new bytes pushes them into each attached block and sets that block to RLE-compressed Bmp.
 * Attaching a block writes the current bytes into it, and detaching a block stops further updates
 * to it. Reading or writing while no block is attached logs the error through the settings, when
 * present, and throws DetachedImageException.
 */
using System;
using System.Collections.Generic;
using GalnoRas.Watermark.Contents.Image;
using GalnoRas.Watermark.Exceptions;

namespace GalnoRas.Watermark.Contents.Diagram
{
    public class DiagramWatermarkableImage : WatermarkableImage
    {
        #region Fields

        /// <summary>
        /// Cached copy; ReadImageBytes returns this instead of reading a block back.
        /// </summary>
        private byte[] value;
        private readonly IList<Aspose.Diagram.ForeignData> aspDiagramForeignDatas = new List<Aspose.Diagram.ForeignData>();

        #endregion

        #region ctor

        internal DiagramWatermarkableImage(Aspose.Diagram.ForeignData aspForeignData, Content content)
            : base(content)
        {
            aspDiagramForeignDatas.Add(aspForeignData);
            value = aspForeignData.Value;
        }
        #endregion

        #region Helper Methods

        internal override void WriteImageBytes(byte[] value)
        {
            // Checked before any block is touched, so a detached image keeps its old bytes.
            this.AssertAspDiagramForeignDatasCountIsNonZero();
            this.AddAspDiagramForeignData(value);
            this.value = value;
        }

        internal override byte[] ReadImageBytes()
        {
            this.AssertAspDiagramForeignDatasCountIsNonZero();
            return value;
        }

        internal void AttachForeignData(Aspose.Diagram.ForeignData aspForeignData)
        {
            // Attaching the same block twice does nothing, so its bytes are not written again.
            if (aspDiagramForeignDatas.Contains(aspForeignData))
            {
                return;
            }

            aspDiagramForeignDatas.Add(aspForeignData);
            setAspForeignData(aspForeignData, value);
        }

        internal void DetachForeignData(Aspose.Diagram.ForeignData aspForeignData)
        {
            if (aspDiagramForeignDatas.Contains(aspForeignData))
            {
                aspDiagramForeignDatas.Remove(aspForeignData);
            }
        }

        #endregion

        #region Private Methods

        private void AddAspDiagramForeignData(byte[] value)
        {
            foreach (Aspose.Diagram.ForeignData aspForeignData in aspDiagramForeignDatas)
            {
                setAspForeignData(aspForeignData, value);
            }
        }

        private void AssertAspDiagramForeignDatasCountIsNonZero()
        {
            if (aspDiagramForeignDatas.Count == 0)
            {
                var exception = new DetachedImageException();
                WatermarkerSettings settings = this.GetSettings();
                if (settings != null)
                {
                    settings.LogError(exception, StringLookup.aix(1145198465), Array.Empty<object>());
                }

                throw exception;
            }
        }

        /// <summary>
        /// Each write also resets the block's type and compression, whatever they were before.
        /// </summary>
        private static void setAspForeignData(Aspose.Diagram.ForeignData aspForeignData, byte[] value)
        {
            aspForeignData.ForeignType = Aspose.Diagram.ForeignType.Bmp;
            aspForeignData.CompressionType = Aspose.Diagram.CompressionType.Rle;
            aspForeignData.Value = value;
        }

        #endregion
    }
}
