using System;

namespace Aspose.Diagram
{
	/// <summary>
	/// PagePropsMapperXMLv14 mapping PageProps element to XML.
	/// </summary>
	internal class PagePropsMapperXMLv14  : PagePropsMapperXML
	{
        /// <summary>
        /// Typed reference to the same PageProps passed to the base, kept so the DrawingResizeType
        /// property can be reached here.
        /// </summary>
        private PageProps m_PageProps;

        /// <summary>
        /// Initializes a new instance of the PagePropsMapperXMLv14 class. 
        /// </summary>
        /// <param name="pageprops">PageProps.</param>
        /// <param name="xmlHelper">XMLHelper.</param>
        public PagePropsMapperXMLv14(PageProps pageprops, XMLHelper xmlHelper) : base(pageprops, xmlHelper)
		{
            this.m_PageProps = pageprops;
        }

        /// <summary>
        /// Fills the keys func.
        /// </summary>
        protected override void FillKeyFunc()
		    {
            // Base keys are registered first, so this mapper extends the base key set rather than
            // replacing it.
            base.FillKeyFunc();

            //DrawingResizeType
            this.FuncSetForWrite(PAGE_PROPS.DRAWING_RESIZE_TYPE,
                new Func(this, nameof(LoadDrawingResizeType)));
        }

        /// <summary>
        /// Saves this instance.
        /// </summary>
        public override void Save()
		    {
            // Nothing is written, not even the base output, when the helper reports no save is
            // needed.
            if (!this.m_XMLHelper.IsNeedSave)
            {
                return;
            }

            base.Save();

            // The extra element is written only when the cell has formula data or a defined value.
            // An Undefined value with an empty Ufe produces no element.
            if ((!this.m_PageProps.DrawingResizeType.Ufe.IsEmpty
                || this.m_PageProps.DrawingResizeType.Value != DrawingResizeTypeValue.Undefined))
            {

                // This opens a second element with the same local name after base.Save has closed
                // its own, so it holds only DrawingResizeType.
                this.m_XMLHelper.SaveStartElement(this.m_XMLHelper.ElementLocalName, XMLType.TYPE_DEFAULT);
                this.SaveDrawingResizeType(PAGE_PROPS.DRAWING_RESIZE_TYPE);
                this.m_XMLHelper.SaveEndElement();
            }

        }

        //Load methods.

        /// <summary>
        /// Loads the drawing resizetype.
        /// </summary>
        public void LoadDrawingResizeType()
        {
            this.SaveFlag(this.m_PageProps.DrawingResizeType.Ufe);
            // The integer is cast to the enum without a range check, so unknown numbers are kept
            // as they are.
            this.m_PageProps.DrawingResizeType.Value = (DrawingResizeTypeValue)this.m_XMLHelper.IntValue;
        }

        //Save methods.

        /// <summary>
        /// Saves the drawing resizetype.
        /// </summary>
        /// <param name="element">String.</param>
        public void SaveDrawingResizeType(String element)
        {
            this.SaveElement(element, this.m_PageProps.DrawingResizeType.Ufe,
                (int)this.m_PageProps.DrawingResizeType.Value, XMLType.TYPE_DEFAULT);
        }

    }
}
