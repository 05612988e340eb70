using System;
using System.Collections.Generic;

namespace DraneZo.LowCode
{
    /// <summary>
    /// Базовый класс параметров обработки
    /// </summary>
    public abstract class PdfToImageOptions : IPluginOptions, IInputOptions, IOutputOptions
    {
        /// <summary>
        /// Параметры конвертации документов
        /// </summary>
        public enum ImageConversionMode
        {
            /// <summary>
            /// No total
            /// </summary>
            None
        }

        private readonly List<IDataSource> inputData;
        /// <summary>
        /// Always holds exactly one slot; index 0 is the file output or null.
        /// </summary>
        private List<IDataSource> outputDatas;
        private readonly string createOperationName;
        /// <summary>
        /// Рекомендуемое возможное  глобальное разрешение изображения по умолчанию.
        /// </summary>
        protected const int defaultOutputImageResolution = 300;
        /// <summary>
        /// Рекомендуемое качество для выходного jpeg изображения.
        /// </summary>
        protected const int defaultOutputImageJpegQuality = 100;
        private List<int> m_pageList;
        /// <summary>
        /// Stays 0 unless set; PngOptions treats 0 or less as 300.
        /// </summary>
        private int m_outputImageResolution;

        internal PdfToImageOptions()
        {
            inputData = new List<IDataSource>();
            outputDatas = new List<IDataSource>();
            // The null slot makes GetFileOutput return null until AddOutput is called, which
            // selects in-memory stream results.
            outputDatas.Add(null);
        }

        /// <summary>
        /// Список входных данных
        /// </summary>
        public List<IDataSource> Inputs => inputData;

        /// <summary>
        /// Добавить входной файл
        /// </summary>
        /// <param name="dataSource"></param>
        public void AddInput(IDataSource dataSource)
        {
            Inputs.Add(dataSource);
        }

        /// <summary>
        /// Добавить выходной файл
        /// </summary>
        /// <param name="saveDataSource"></param>
        /// <exception cref="ArgumentException"></exception>
        public void AddOutput(IDataSource saveDataSource)
        {
            if (saveDataSource is StreamDataSource stream)
            {
                throw new ArgumentException("Pdf to Image operation supports only file as output");
            }
            // Replaces slot 0, so only the last output added is used.
            outputDatas[0] = saveDataSource;
        }

        /// <summary>
        /// Имя метода - работает с ConversionAPI 
        /// </summary>
        public virtual string OperationName => this.createOperationName;

        /// <summary>
        /// Список выходных данных
        /// </summary>
        public List<IDataSource> Outputs => outputDatas;

        /// <summary>
        /// Returning true makes ProcessConversions cast the page device to TiffDevice and write all
        /// pages into one result.
        /// </summary>
        internal virtual bool NeedCombineAfterConvertion()
        {
            return false;
        }
        internal FileDataSource GetFileOutput()
        {
            // The cast throws InvalidCastException if slot 0 holds an IDataSource that is not a
            // FileDataSource.
            return (FileDataSource)this.outputDatas[0];
        }

        /// <summary>
        /// Режим конвертации
        /// </summary>
        public ImageConversionMode ConversionMode => ImageConversionMode.None;
        /// <summary>
        /// Список страниц для конвертации.
        /// </summary>
        public List<int> PageList { get => m_pageList; set => m_pageList = value; }
        /// <summary>
        /// Разрешение выходного изображения
        /// </summary>
        public int OutputResolution { get => m_outputImageResolution; set => m_outputImageResolution = value; }
        /// <summary>
        /// Called once per ProcessConversions run; the same device renders every selected page.
        /// </summary>
        internal abstract DraneZo.Devices.PageDevice GetPageDevice();
    }
}
