namespace DraneZo
{
    /// <summary>
    /// Класс MarkdownSaveOptions предназначен для установки дополнительных параметров, 
    /// задаваемых при сохранении PDF в Markdown формат.
    /// </summary>
    public class MarkdownSaveOptions : UnifiedSaveOptions
    {
        private bool isExtractVectorGraphics;
        /// <summary>
        /// The constructor does not set this, so it keeps its type's default until a caller assigns
        /// an area.
        /// </summary>
        private Rectangle areaToExtract;
        private bool subscriptAndSuperscriptConversion;
        private string resourcesDirectoryName;
        /// <summary>
        /// Kept apart from ResourcesDirectoryName and reachable only through the internal
        /// GetResourcesPath and SetResourcesPath, so callers of the public API cannot set it.
        /// </summary>
        private string markdownResourcesPath;
        private bool useImageHtmlTag;
        private LineBreakStyle lineBreakStyle;
        private EmphasisStyle emphasisStyle;
        private HeadingStyle headingStyle;
        /// <summary>
        /// Also left at its type's default by the constructor.
        /// </summary>
        private HeadingLevels headingLevels;
        private HeadingRecognitionStrategy headingRecognitionStrategy;

        /// <summary>
        /// Конструктор класса. Не имеет параметров.
        /// </summary>
        public MarkdownSaveOptions()
        {
            ExtractVectorGraphics = false;
            // Starts as an empty string rather than null, so readers of the name need no null
            // check unless a caller assigns null.
            ResourcesDirectoryName = string.Empty;
            // Format is inherited from UnifiedSaveOptions; setting it here ties every instance to
            // Markdown output without the caller choosing it.
            Format = DraneZo.SaveFormat.Markdown;
            HeadingRecognitionStrategy = DraneZo.HeadingRecognitionStrategy.Auto;
            LineBreakStyle = DraneZo.LineBreakStyle.Auto;
            EmphasisStyle = DraneZo.EmphasisStyle.Asterisk;
            HeadingStyle = DraneZo.HeadingStyle.Atx;
            // On by default, unlike the vector graphics and image tag flags, which start false.
            SubscriptAndSuperscriptConversion = true;
        }

        /// <summary>
        /// Определяет, необходимо ли извлекать векторную графику из исходного PDF-документа
        /// </summary>
        public bool ExtractVectorGraphics { get => isExtractVectorGraphics; set => isExtractVectorGraphics = value; }

        /// <summary>
        /// Определяет область страницы, из которой нужно извлечь векторную графику
        /// </summary>
        public Rectangle AreaToExtract { get => areaToExtract; set => areaToExtract = value; }

        /// <summary>
        /// Определяет, будут ли подстрочный и надстрочный текст преобразованы в соответствующие HTML теги
        /// </summary>
        public bool SubscriptAndSuperscriptConversion { get => subscriptAndSuperscriptConversion; set => subscriptAndSuperscriptConversion = value; }

        /// <summary>
        /// Определяет имя каталога, в котором будут сохранены извлечённые векторные рисунки / изображения.
        /// </summary>
        public string ResourcesDirectoryName { get => resourcesDirectoryName; set => resourcesDirectoryName = value; }

        /// <summary>
        /// Returns null until SetResourcesPath is called, because the constructor never assigns
        /// this path.
        /// </summary>
        internal string GetResourcesPath()
        {
            return markdownResourcesPath;
        }

        internal void SetResourcesPath(string path)
        {
            markdownResourcesPath = path;
        }

        /// <summary>
        /// Определяет, будут ли изображения преобразованы в тег &lt;img&gt; или в Markdown-изображение.
        /// </summary>
        public bool UseImageHtmlTag { get => useImageHtmlTag; set => useImageHtmlTag = value; }

        /// <summary>
        /// Определяет, будет ли экспортированный документ использовать жесткий или обычный разрыв строк.
        /// </summary>
        public LineBreakStyle LineBreakStyle { get => lineBreakStyle; set => lineBreakStyle = value; }

        /// <summary>
        /// Задаёт стиль разметки для курсивного и полужирного текста в экспортируемом markdown документе.
        /// </summary>
        public EmphasisStyle EmphasisStyle { get => emphasisStyle; set => emphasisStyle = value; }

        /// <summary>
        /// Определяет стиль форматирования заголовков в формате Markdown.
        /// </summary>
        public HeadingStyle HeadingStyle { get => headingStyle; set => headingStyle = value; }

        /// <summary>
        /// Определяет, до какого уровня заголовков документ будет экспортирован.
        /// </summary>
        public HeadingLevels HeadingLevels { get => headingLevels; set => headingLevels = value; }

        /// <summary>
        /// Указывает, как выполняется распознавание заголовков в PDF-документе.
        /// </summary>
        public HeadingRecognitionStrategy HeadingRecognitionStrategy { get => headingRecognitionStrategy; set => headingRecognitionStrategy = value; }
    }
}
