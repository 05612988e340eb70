using HG = DraneZo.HtmlSaveOptions;
using DraneZo;
using System.IO;

namespace DraneZo.LowCode
{
    /// <summary>
    /// Представляет параметры для операции PdfToHtml
    /// </summary>
    public sealed class PdfToHtmlOptions : PdfConverterOptions
    {
        /// <summary>
        /// Формат выходных данных
        /// </summary>
        public enum SaveDataType
        {
            /// <summary>
            /// Несколько страниц или файлов, где встроенные ресурсы (например, изображения, шрифты) сохраняются как отдельные файлы ресурсов.
            /// </summary>
            FileWithExternalResources,
            /// <summary>
            /// Все страницы сохраняются в одном файле. Внутренние ресурсы, кроме растровых изображений, встраиваются в итоговый HTML-код.
            /// </summary>
            FileWithEmbeddedResources,
            /// <summary>
            /// То же, что и FileWithEmbeddedResources, но результат сохраняется в поток, а не в файл.
            /// </summary>
            StreamWithEmbeddedResources
        }

        /// <summary>
        /// HtmlSaveOptions built by the constructor and handed out as is by GetHtmlSaveOptions.
        /// </summary>
        private HG m_saveOptions;
        private SaveDataType m_saveDataType;

        /// <summary>
        /// Конструктор для создания PdfToHtmlOption
        /// </summary>
        public PdfToHtmlOptions()
        {
            m_saveOptions = new HG();
            // The parameterless form keeps the library defaults for HtmlSaveOptions and only
            // records the output type.
            m_saveDataType = PdfToHtmlOptions.SaveDataType.FileWithExternalResources;
        }

        /// <summary>
        /// Конструктор с указанием формата выходных данных
        /// </summary>
        /// <param name="outputDataType"></param>
        public PdfToHtmlOptions(PdfToHtmlOptions.SaveDataType outputDataType)
        {
            m_saveOptions = new HG();
            m_saveDataType = outputDataType;
            // FileWithExternalResources has no case here, so it also keeps the library defaults.
            switch (outputDataType)
            {
                case PdfToHtmlOptions.SaveDataType.FileWithEmbeddedResources:   //если выходные данные file
                    m_saveOptions.PartsEmbeddingMode = HG.PartsEmbeddingModes.EmbedAllIntoHtml;
                    m_saveOptions.RasterImagesSavingMode = HG.RasterImagesSavingModes.AsEmbeddedPartsOfPngPageBackground;
                    break;
                case PdfToHtmlOptions.SaveDataType.StreamWithEmbeddedResources: //если высходные данные stream
                    #region EmbeddedResources
                    // Stream mode embeds all parts and routes page markup through FillStream
                    // instead of writing files.
                    m_saveOptions.RasterImagesSavingMode = HG.RasterImagesSavingModes.AsEmbeddedPartsOfPngPageBackground;
                    m_saveOptions.FontSavingMode = HG.FontSavingModes.AlwaysSaveAsWOFF;
                    m_saveOptions.PartsEmbeddingMode = HG.PartsEmbeddingModes.EmbedAllIntoHtml;
                    m_saveOptions.HtmlMarkupGenerationMode = HG.HtmlMarkupGenerationModes.WriteAllHtml;
                    m_saveOptions.CustomHtmlSavingStrategy = FillStream;
                    #endregion
                    break;
            }
        }
        /// <summary>
        /// Static, so it is shared by all instances; FillStream only appends to it and nothing here
        /// resets or rewinds it.
        /// </summary>
        internal static Stream htmlOutputStream = new MemoryStream();
        /// <summary>
        /// Метод для сохранения в стрим
        /// </summary>
        /// <param name="cInfo"> информация о файле</param>
        private static void FillStream(HG.HtmlPageMarkupSavingInfo cInfo)
        {           
            byte[] data = new byte[cInfo.ContentStream.Length];
            cInfo.ContentStream.Read(data, 0, data.Length);
            htmlOutputStream.Write(data, 0, data.Length);
        }

        internal HG GetHtmlSaveOptions()
        {

            // Returns the live object, so changes made by the caller affect this options instance.
            return m_saveOptions;
        }

        /// <summary>
        /// Имя метода - работает с ConversionAPI 
        /// </summary>
        public override string OperationName => "PdfToHtml";


        /// <summary>
        /// выходные данные
        /// </summary>
        public SaveDataType OutputDataType { get => m_saveDataType; }
    }
}
