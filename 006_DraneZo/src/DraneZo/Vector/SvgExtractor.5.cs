using System;
using System.Collections.Generic;
using System.IO;

namespace DraneZo.Vector
{
    /// <summary>
    /// Извлекает векторную графику внутри заданных границ в виде SVG изображения по заданному пути.
    /// Класс SvgExtractor позволяет извлекать векторную графику (графические элементы) из PDF
    /// документа с помощью класса GraphicsAbsorber, а также позволяет задать входные правила для извлечения через класс SvgExtractionOptions
    /// </summary>
    public class SvgExtractor
    {
        private readonly SvgExtractionOptions options;
        private readonly SubPathGrouper grouper;
        /// <summary>
        /// Shared by every call on this extractor, so ids keep rising across calls and pages. The
        /// first id is 0.
        /// </summary>
        private readonly IdCounter idCounter;

        /// <summary>
        /// Ставит значения по умолчанию для всех полей, определяющих параметры извлечения SVG.
        /// </summary>
        /// <seealso cref="SvgExtractionOptions" />
        public SvgExtractor()
        {
            this.idCounter = new IdCounter();
            this.options = new SvgExtractionOptions();
            this.grouper = new SubPathGrouper();
        }

        /// <summary>
        /// Конструктор для извлечения SVG согласно заданным входным параметрам
        /// </summary>
        /// <param name="options">Входные параметры извлечения векторной графики в SVG</param>
        /// <seealso cref="SvgExtractionOptions" />
        public SvgExtractor(SvgExtractionOptions options)
        {
            this.idCounter = new IdCounter();
            // The options object is kept by reference. The Extract overloads change its extracting
            // flag, and the caller sees that change.
            this.options = options;
            this.grouper = new SubPathGrouper();
        }

        /// <summary>
        /// Извлекает из входного объекта элементы, удовлетворяющие фильтру, и объединяет их в одну группу.
        /// Возвращает ее в виде SVG строки.
        /// </summary>
        /// <param name="absorber">Графы графических обълектов GraphicsAbsorber</param>
        /// <param name="filter">Фильтр, по которому извлекаются элементы GraphicsAbsorber</param>
        /// <param name="page">Страница с графикой, которая также загружена в GraphicAbsorber (Требуется только для сериализации)</param>
        public string Extract(GraphicsAbsorber absorber, Predicate<GraphicElement> filter, Page page)
        {
            // Sets the extracting flag on the shared options before SvgWriter reads them.
            this.options.SetIsExtracting(true);
            return this.GroupToString(this.CreateGroup(absorber, filter), page);
        }

        /// <summary>
        /// Извлекает из входного объекта элементы, удовлетворяющие фильтру, и объединяет их в одну группу.
        /// Сохраняет ее в SVG файл по пути svgFilePath.
        /// </summary>
        /// <param name="absorber">Графы графических обълектов GraphicsAbsorber</param>
        /// <param name="filter">Фильтр, по которому извлекаются элементы GraphicsAbsorber</param>
        /// <param name="page">Страница с графикой, которая также загружена в GraphicAbsorber (Требуется только для сериализации)</param>.
        /// <param name="svgFilePath">Путь, по которому будет сохранен SVG файл</param>
        public void Extract(GraphicsAbsorber absorber, Predicate<GraphicElement> filter, Page page, string svgFilePath)
        {
            this.options.SetIsExtracting(true);
            this.SaveGroup(this.CreateGroup(absorber, filter), svgFilePath, page);
        }

        /// <summary>
        /// Объединяет элементы входной выборки в одну группу.
        /// Возвращает ее в виде SVG строки.
        /// </summary>
        /// <param name="elements">Выборка элементов (графы GraphicsAbsorber)</param>
        /// <param name="page">Страница с графикой, которая также загружена в GraphicAbsorber (Требуется только для сериализации)</param>
        /// <returns>Строка SVG, извлеченная из входной выборки</returns>
        public string Extract(IEnumerable<GraphicElement> elements, Page page)
        {
            this.options.SetIsExtracting(true);
            return this.GroupToString(this.CreateGroup(elements), page);
        }

        /// <summary>
        /// Объединяет элементы входной выборки в одну группу.
        /// Сохраняет ее в SVG строку, сохраняемую по пути svgFilePath
        /// </summary>
        /// <param name="elements">Выборка элементов (графы GraphicsAbsorber)</param>
        /// <param name="page">Страница с графикой, которая также загружена в GraphicAbsorber (Требуется только для сериализации)</param>
        /// <param name="svgFilePath">Путь, по который будет сохранен извлеченный SVG</param>
        public void Extract(IEnumerable<GraphicElement> elements, Page page, string svgFilePath)
        {
            this.options.SetIsExtracting(true);
            this.SaveGroup(this.CreateGroup(elements), svgFilePath, page);
        }

        /// <summary>
        /// Извлекает весь доступный графический контент со страницы page 
        /// в виде набора код-ассоциированных SVG строк
        /// Каждая такая SVG строка представляет отдельное логическое графическое изображение
        /// В это число входят граф, окно, фотография, элементы интерфейса, текстовый блок, информационное сообщение и прочее.
        /// Классы SvgExtractionOptions и SvgExtractor позволяют настраивать логику поиска и объединения графики в отдельные файлы.
        /// Достоинством данного способа является код-ассоциированный вывод - каждый SVG файл содержит номер соответствующего оператора в его коде
        /// Разработчик может использовать данную информацию при клике или наведении на SVG картинку для пошаговой отладки исходного кода.
        /// </summary>
        /// <param name="page">Страница, с которой извлекается графика</param>
        public List<string> Extract(Page page)
        {
            // Unlike the overloads above, this one leaves the extracting flag as it is.
            List<SubPathGroup> subPathGroups = this.ExtractGroups(page);
            return this.GroupsToStrings(subPathGroups, page);
        }


        /// <summary>
        /// Внутренние функции, используются для задания качества тестов, инвариантов функций, не предоставляемых в основном наборе функций
        /// </summary>
        internal List<string> ExtractWithGroups(Page page, out List<SubPathGroup> subPathGroups)
        {
            subPathGroups = this.ExtractGroups(page);
            return this.GroupsToStrings(subPathGroups, page);
        }

        /// <summary>
        /// Извлекает весь доступный графический контент со страницы page 
        /// и сохраняет его в SVG файлы в директорию directory.
        /// </summary>
        /// <param name="page">Страница, с которой извлекается графика</param>
        /// <param name="directory">Директория, в которую будут сохраняться SVG</param>
        public void Extract(Page page, string directory)
        {
            List<SubPathGroup> subPathGroups = this.ExtractGroups(page);
            this.SaveGroups(subPathGroups, directory, page);
        }

        private SubPathGroup CreateGroup(GraphicsAbsorber absorber, Predicate<GraphicElement> predicate)
        {
            List<IndexedElement> graphicElements = new List<IndexedElement>();
            int num = 0;
            foreach (GraphicElement graphicElement in absorber.Elements)
            {
                if (predicate(graphicElement))
                    graphicElements.Add(new IndexedElement(num, graphicElement));
                ++num;
            }
            // The group bounds are computed from the elements that passed the predicate.
            return new SubPathGroup(SubPathGrouper.CalculateBounds(graphicElements), graphicElements);
        }

        /// <summary>
        /// Walks up the Parent chain and combines each parent's matrix, starting with the nearest
        /// parent. An element without a parent keeps its own Rectangle.
        /// </summary>
        private Rectangle GetTransformedRectangle(GraphicElement currentElement)
        {
            Matrix matrix1 = null;
            for (GraphicElement parent = currentElement; parent.Parent != null; parent = parent.Parent)
            {
                Matrix matrix2 = parent.Parent.Matrix;
                if (matrix1 == null)
                    matrix1 = matrix2;
                else
                    matrix1 = matrix1.Multiply(matrix2);
            }
            Rectangle rectangle = currentElement.Rectangle;
            if (matrix1 != null)
                rectangle = matrix1.Transform(rectangle);
            return rectangle;
        }

        private SubPathGroup CreateGroup(IEnumerable<GraphicElement> graphicElements)
        {
            List<IndexedElement> graphicElements1 = new List<IndexedElement>();
            foreach (GraphicElement currentElement in graphicElements)
            {
                // Elements given directly are not checked against ExtractionAreaBound. They get
                // ids from the shared counter.
                Rectangle bound = this.GetTransformedRectangle(currentElement);
                graphicElements1.Add(new IndexedElement(this.idCounter.NextId(), currentElement, bound));
            }
            return new SubPathGroup(SubPathGrouper.CalculateBounds(graphicElements1), graphicElements1);
        }

        private bool IsInExtractionArea(GraphicElement currentElement)
        {
            // With no area set, every element passes and StrictExtractionAreaBoundCheck has no
            // effect.
            if (this.options.ExtractionAreaBound == null)
                return true;
            // In strict mode the element rectangle must lie inside the area. Otherwise touching
            // the area is enough.
            return this.options.StrictExtractionAreaBoundCheck ? this.options.ExtractionAreaBound.ContainsRotated(currentElement.Rectangle, 0) : this.options.ExtractionAreaBound.IsIntersect(currentElement.Rectangle);
        }

        private List<SubPathGroup> ExtractGroups(Page page)
        {
            GraphicsAbsorber graphicsAbsorber = new GraphicsAbsorber();
            graphicsAbsorber.Visit(page);
            GraphicElementCollection elements = graphicsAbsorber.Elements;
            List<IndexedElement> graphicElements = new List<IndexedElement>();
            foreach (GraphicElement currentElement in elements)
            {
                // An XForm is unpacked only when the page flag and the predicate both allow it.
                // The placement itself is then not added. Otherwise it is tested as one element.
                if (currentElement is XFormPlacement && this.options.UnpackPageContentXForm && this.options.UnpackXFormPredicate(currentElement as XFormPlacement))
                    this.AddXFormElements(graphicElements, currentElement as XFormPlacement);
                else if (this.IsInExtractionArea(currentElement))
                    graphicElements.Add(new IndexedElement(this.idCounter.NextId(), currentElement));
            }
            List<SubPathGroup> subPathGroupList = null;
            // One group per element when every subpath is wanted, or when manual grouping has
            // strength 0. Strength values are compared through StreamCopier.AreEqual, not with ==.
            if (this.options.ExtractEverySubPathToSvg || !this.options.AutoGrouping && StreamCopier.AreEqual(this.options.GroupStrength, 0.0))
            {
                subPathGroupList = new List<SubPathGroup>();
                foreach (IndexedElement graphicElementInfo in graphicElements)
                    subPathGroupList.Add(new SubPathGroup(graphicElementInfo));
            }
            else if (this.options.AutoGrouping)
                subPathGroupList = this.grouper.GroupAutomatically(graphicElements);
            else if (StreamCopier.AreEqual(this.options.GroupStrength, 1.0))
                subPathGroupList = new List<SubPathGroup>()
        {
          new SubPathGroup(SubPathGrouper.CalculateBounds(graphicElements), graphicElements)
        };
            else
                subPathGroupList = this.grouper.GroupByStrength(graphicElements, this.options.GroupStrength);
            return subPathGroupList;
        }

        private void AddXFormElements(List<IndexedElement> graphicElements, XFormPlacement xFormPlacement)
        {
            foreach (GraphicElement element in xFormPlacement.Elements)
            {
                // The area test uses the element's own rectangle, before the placement matrix on
                // the next line is applied.
                if (!this.IsInExtractionArea(element))
                    continue;
                Rectangle bound = xFormPlacement.Matrix.Transform(element.Rectangle);
                graphicElements.Add(new IndexedElement(this.idCounter.NextId(), element, bound));
            }
        }

        private void SaveGroup(SubPathGroup fullExtractSubPathGroups, string svgFilePath, Page page)
        {
            ((IFileLoader)new SvgWriter(fullExtractSubPathGroups, this.options, page)).LoadFile(svgFilePath);
        }

        private void SaveGroups(List<SubPathGroup> groups, string directory, Page page)
        {
            // Numbers start at 1 and advance only for groups that are written, so files are
            // numbered without gaps.
            int num = 1;
            foreach (SubPathGroup subPathGroup in groups)
            {
                // Empty groups produce no file.
                if (subPathGroup.GetElements().Count != 0)
                {
                    string svgFilePath = Path.Combine(directory, string.Format(StringTable.GetString(516515258), num));
                    IFileLoader writer = new SvgWriter(subPathGroup, this.options, page);
                    writer.LoadFile(svgFilePath);
                    ++num;
                }
            }
        }

        private List<string> GroupsToStrings(List<SubPathGroup> subPathGroups, Page page)
        {
            List<string> stringList = new List<string>();
            foreach (SubPathGroup subPathGroup in subPathGroups)
            {
                // Empty groups are skipped, so a position in the returned list need not match the
                // same position in subPathGroups.
                if (subPathGroup.GetElements().Count != 0)
                    stringList.Add(((IFileLoader)new SvgWriter(subPathGroup, this.options, page)).GetName());
            }
            return stringList;
        }

        private string GroupToString(SubPathGroup fullExtractSubPathGroups, Page page)
        {
            // GetName on the writer yields the SVG text that is returned.
            return ((IFileLoader)new SvgWriter(fullExtractSubPathGroups, this.options, page)).GetName();
        }

        private sealed class IdCounter
        {
            /// <summary>
            /// Starts at -1 so the first NextId returns 0.
            /// </summary>
            private int current = -1;

            public int NextId()
            {
                ++this.current;
                return this.current;
            }
        }
    }
}
