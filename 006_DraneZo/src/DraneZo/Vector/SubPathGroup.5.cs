using System.Collections.Generic;

namespace DraneZo.Vector
{
    /// <summary>
    /// Группа элементов GraphicElement - "связанных"  по расположению
    /// </summary>
    public class SubPathGroup
    {
        /// <summary>
        /// Set once by the constructor and never updated, even if the element list changes later.
        /// </summary>
        private readonly Rectangle bounds;
        private readonly List<IndexedElement> elements;

        /// <summary>
        /// Создает объект подгруппы для многих элементов
        /// </summary>
        /// <param name="bound">Граница подгруппы</param>
        /// <param name="graphicElements">Содержащиеся в подгруппе пути (графические элементы)</param>
        internal SubPathGroup(Rectangle bound, List<IndexedElement> graphicElements)
        {
            this.bounds = bound;
            this.elements = graphicElements;
            // Sorts the list it was given in place and keeps that same list, so the caller's list
            // is reordered too.
            this.GetElements().Sort();
        }


        /// <summary>
        /// Создает объект подгруппы для одного элемента
        /// </summary>
        /// <param name="graphicElementInfo">Элемент, соержащийся в подгруппе</param>
        internal SubPathGroup(IndexedElement graphicElementInfo)
        {
            // A single-element group takes the element's own bounds as the group bounds.
            this.bounds = graphicElementInfo.GetBounds();
            this.elements = new List<IndexedElement>() { graphicElementInfo };
        }


        /// <summary>
        /// Создает объект подгруппы для одного элемента
        /// </summary>
        /// <param name="bound">Граница подгруппы</param>
        /// <param name="graphicElementInfo">Элемент, соержащийся в подгруппе</param>
        internal SubPathGroup(Rectangle bound, GraphicElement graphicElementInfo)
        {
            this.bounds = bound;
            this.elements = new List<IndexedElement>();
            // The element always gets index 0 here.
            this.GetElements().Add(new IndexedElement(0, graphicElementInfo));
        }

        /// <summary>
        /// (Внутренняя) граница подгруппы
        /// </summary>
        internal Rectangle GetBounds()
        {
            return this.bounds;
        }


        /// <summary>
        /// (Внутренний) список элементов в группе 
        /// </summary>
        internal List<IndexedElement> GetElements()
        {
            // Returns the live list, not a copy, so changes made through it affect the group.
            return this.elements;
        }
    }
}
