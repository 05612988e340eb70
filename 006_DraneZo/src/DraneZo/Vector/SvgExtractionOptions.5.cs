using System;

namespace DraneZo.Vector
{
    /// <summary>
    /// Входные параметры извлечения векторной графики в многостраничном SVG изображении
    /// </summary>
    public class SvgExtractionOptions
    {
        private double groupStrength;
        private Predicate<XFormPlacement> unpackXFormPredicate;
        private bool unpackPageContentXForm;
        private bool extractEverySubPathToSvg;
        private Rectangle extractionAreaBound;
        private bool strictExtractionAreaBoundCheck;
        private bool autoGrouping;
        private double minStrokeWidth;
        /// <summary>
        /// Set to true by the SvgExtractor overloads that take a filter or an element list. Nothing
        /// in these files sets it back to false.
        /// </summary>
        private bool isExtracting;

        /// <summary>
        /// Конструктор инициализирует поля класса SvgExtractionOptions 
        /// значениями по умолчанию. 
        /// </summary>
        public SvgExtractionOptions()
        {
            // The defaults give automatic grouping, strength 0.8, a strict area check, a minimum
            // stroke of 0.5, and a predicate that accepts every XForm.
            this.ExtractEverySubPathToSvg = false;
            this.AutoGrouping = true;
            this.MinStrokeWidth = 0.5;
            this.GroupStrength = 0.8;
            this.StrictExtractionAreaBoundCheck = true;
            // The predicate is only consulted when UnpackPageContentXForm is true, and that flag
            // defaults to false.
            this.UnpackXFormPredicate = UnpackAnyXForm;
            this.SetIsExtracting(false);
        }

        /// <summary>
        /// Функция, диктующая вглубь какого XForm следует заходить для того, чтобы извлечь содержащиеся в нем элементы
        /// По умоланию распаковывает любые XForm
        /// </summary>
        public Predicate<XFormPlacement> UnpackXFormPredicate
        {
            get
            {
                return this.unpackXFormPredicate;
            }
            set
            {
                this.unpackXFormPredicate = value;
            }
        }

        /// <summary>
        /// Разрешает извлекать графику, содержащуюся в XForm, вызванных через CTM.Do
        /// По умолчанию отключено - false.
        /// </summary>
        public bool UnpackPageContentXForm
        {
            get
            {
                return this.unpackPageContentXForm;
            }
            set
            {
                this.unpackPageContentXForm = value;
            }
        }

        /// <summary>
        /// Разрешает извлекать каждый путь в отдельный файл.
        /// При true - не использует авторазбиение. AutoGrouping = false
        /// При false - работает в соответствии с значениями полей AutoGrouping и GroupStrength
        /// Процесс группировки по базовой границе - один из основных алгоритмов библиотеки и занимает значительное время. 
        /// Если нужны все пути по отдельности, рекомендуется включать данный флаг, чтобы тратить время с пользой.
        /// По умолчанию отключен - false.
        /// </summary>
        public bool ExtractEverySubPathToSvg
        {
            get
            {
                return this.extractEverySubPathToSvg;
            }
            set
            {
                this.extractEverySubPathToSvg = value;
            }
        }

        /// <summary>
        /// Конечная область извлечения SVG: графика, не попадающая в эту область и находящуюся на ее краях будет отброшена.
        /// Не задавать эту область в параметрах - означает извлекать всю доступную графику вне зависимости от месторасположения
        /// по умолчанию не устанавливается
        /// </summary>
        public Rectangle ExtractionAreaBound
        {
            get
            {
                return this.extractionAreaBound;
            }
            set
            {
                this.extractionAreaBound = value;
            }
        }

        /// <summary>
        /// Должны ли выбрасываться элементы не вполне входящие в область выборки ExtractionAreaBound
        /// По умолчанию проверка включена - graphicElement.Rectangle.Contains(ExtractionAreaBound)
        /// Либо находятся строго внутри границы.
        /// Если ExtractionAreaBound == null, данный флаг игнорируется.
        /// Выключив данный флаг (false) выборка становится менее строгой: graphicElement.Rectangle.IsIntersect(ExtractionAreaBound)
        /// </summary>
        public bool StrictExtractionAreaBoundCheck
        {
            get
            {
                return this.strictExtractionAreaBoundCheck;
            }
            set
            {
                this.strictExtractionAreaBoundCheck = value;
            }
        }

        /// <summary>
        /// Сила (показатель пересечений), необходимая для группировки путей в один SVG.
        /// Значение от 0 (каждый путь в отдельный файл) до 1 (все пути в один файл).
        /// Значение по умолчанию - 0.8
        /// </summary>
        public double GroupStrength
        {
            get
            {
                return this.groupStrength;
            }
            set
            {
                // Out-of-range values are stored clamped, not rejected. For example, 1.5 is stored
                // as 1 and -0.2 as 0.
                this.groupStrength = Clamp(value, 0, 1);
            }
        }

        /// <summary>
        /// Если true, разбивает страницу на группы путей согласно вычисленным эвристическим функциям.
        /// В таком случае поле GroupStrength игнорируется.
        /// Если false - используется GroupStrength. 
        /// При GroupStrength = 0 каждый путь извлекается в отдельный SVG файл.
        /// При GroupStrength = 1 создается один большой SVG файл, содержащий все пути.
        /// Рекомендуется использовать авторазбиение, чтобы минимизировать количество SVG без потерь по содержанию кадра.
        /// По умолчанию включено - true.
        /// </summary>
        public bool AutoGrouping
        {
            get
            {
                return this.autoGrouping;
            }
            set
            {
                this.autoGrouping = value;
            }
        }

        /// <summary>
        /// Минимальная толщина границы контура. 
        /// Используется в том случае, если граница отрисовывается с толщиной 0 - выносится предел в этот параметр.
        /// Свет может проходить между контурами SVG изображения: для этого и нужен данный параметр - увеличить границу,
        /// чтобы "склеилась картинка". По умолчанию значение 0.5 - минимум, который хорошо работает для большинства изображений.
        /// </summary>
        public double MinStrokeWidth
        {
            get
            {
                return this.minStrokeWidth;
            }
            set
            {
                // Stored as given, with no range check.
                this.minStrokeWidth = value;
            }
        }

        internal bool GetIsExtracting()
        {
            return this.isExtracting;
        }

        internal void SetIsExtracting(bool value)
        {
            this.isExtracting = value;
        }

        private static bool UnpackAnyXForm(XFormPlacement placement)
        {
            return true;
        }

        /// <summary>
        /// NaN fails both comparisons and is returned unchanged.
        /// </summary>
        private static double Clamp(double value, double minValue, double maxValue)
        {
            double result = value;
            if (result < minValue)
                result = minValue;
            else if (value > maxValue)
                result = maxValue;

            return result;
        }
    }
}
