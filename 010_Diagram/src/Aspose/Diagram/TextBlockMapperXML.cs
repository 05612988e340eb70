/*
 * Maps a TextBlock's XML element, which holds a text block's margins, alignment, background,
 * default tab stop and text direction, to and from a TextBlock object. FillKeyFunc gives each of
 * the nine child tags a loader and a saver, and ReadAttributes and SaveAttributes cover only the
 * Del attribute. Most cells go straight through the base Load and Save. VerticalAlign and
 * TextDirection store an ISet part plus an enum, so their methods handle the two parts separately.
 */
using System.Collections.Generic;

namespace Aspose.Diagram
{
    internal class TextBlockMapperXML : StorageMapperXML
    {
        #region Fields

        /// <summary>
        /// The object every loader fills and every saver reads; it is set once in the constructor.
        /// </summary>
        private TextBlock m_TextBlock;

        #endregion

        #region Constructors

        /// <summary>
        /// The base receives textblock.Element, so a null textblock throws before the field is
        /// assigned.
        /// </summary>
        public TextBlockMapperXML(TextBlock textblock, XmlHelper xmlHelper)
            : base(textblock.Element, xmlHelper)
        {
            m_TextBlock = textblock;
        }

        #endregion

        #region Methods

        protected override void FillKeyFunc()
        {
            // Each entry holds the loader in slot 0 and the saver in slot 1. The method names are
            // given as strings and are not otherwise called here, so renaming a method means
            // updating its string too.
            PropKeyMapperXML.Add(VisioConstants.TAG_LEFT_MARGIN, new StorageMapperXML.KeyFunc[] {
                new StorageMapperXML.KeyFunc(this, "LoadLeftMargin"),
                new StorageMapperXML.KeyFunc(this, "SaveLeftMargin") });

            PropKeyMapperXML.Add(VisioConstants.TAG_RIGHT_MARGIN, new StorageMapperXML.KeyFunc[] {
                new StorageMapperXML.KeyFunc(this, "LoadRightMargin"),
                new StorageMapperXML.KeyFunc(this, "SaveRightMargin") });

            PropKeyMapperXML.Add(VisioConstants.TAG_TOP_MARGIN, new StorageMapperXML.KeyFunc[] {
                new StorageMapperXML.KeyFunc(this, "LoadTopMargin"),
                new StorageMapperXML.KeyFunc(this, "SaveTopMargin") });

            PropKeyMapperXML.Add(VisioConstants.TAG_BOTTOM_MARGIN, new StorageMapperXML.KeyFunc[] {
                new StorageMapperXML.KeyFunc(this, "LoadBottomMargin"),
                new StorageMapperXML.KeyFunc(this, "SaveBottomMargin") });

            PropKeyMapperXML.Add(VisioConstants.TAG_VERTICAL_ALIGN, new StorageMapperXML.KeyFunc[] {
                new StorageMapperXML.KeyFunc(this, "LoadVerticalAlign"),
                new StorageMapperXML.KeyFunc(this, "SaveVerticalAlign") });

            PropKeyMapperXML.Add(VisioConstants.TAG_TEXT_BKGND, new StorageMapperXML.KeyFunc[] {
                new StorageMapperXML.KeyFunc(this, "LoadTextBkgnd"),
                new StorageMapperXML.KeyFunc(this, "SaveTextBkgnd") });

            PropKeyMapperXML.Add(VisioConstants.TAG_DEFAULT_TABSTOP, new StorageMapperXML.KeyFunc[] {
                new StorageMapperXML.KeyFunc(this, "LoadDefaultTabStop"),
                new StorageMapperXML.KeyFunc(this, "SaveDefaultTabStop") });

            PropKeyMapperXML.Add(VisioConstants.TAG_TEXT_DIRECTION, new StorageMapperXML.KeyFunc[] {
                new StorageMapperXML.KeyFunc(this, "LoadTextDirection"),
                new StorageMapperXML.KeyFunc(this, "SaveTextDirection") });

            PropKeyMapperXML.Add(VisioConstants.TAG_TEXT_BKGND_TRANS, new StorageMapperXML.KeyFunc[] {
                new StorageMapperXML.KeyFunc(this, "LoadTextBkgndTrans"),
                new StorageMapperXML.KeyFunc(this, "SaveTextBkgndTrans") });
        }


        protected override void ReadAttributes()
        {
            // Passing the current Del as the fallback keeps it unchanged when the attribute is
            // absent.
            m_TextBlock.Del = this.XmlHelper.GetBool(VisioConstants.TAG_DEL, m_TextBlock.Del);
        }

        protected override void SaveAttributes()
        {
            XmlPIWriter.WriteAttributeString(VisioConstants.TAG_DEL, m_TextBlock.Del);
        }


        #region Loads


        public void LoadLeftMargin()
        {
            Load(m_TextBlock.LeftMargin);
        }


        public void LoadRightMargin()
        {
            Load(m_TextBlock.RightMargin);
        }


        public void LoadTopMargin()
        {
            Load(m_TextBlock.TopMargin);
        }


        public void LoadBottomMargin()
        {
            Load(m_TextBlock.BottomMargin);
        }


        public void LoadVerticalAlign()
        {
            // The ISet part must be loaded before the integer is read. The cast to
            // VerticalAlignValue is unchecked, so any integer, defined or not, is stored.
            Load(m_TextBlock.VerticalAlign.ISet);
            m_TextBlock.VerticalAlign.Value = (VerticalAlignValue)this.XmlHelper.GetInt();
        }


        public void LoadTextBkgnd()
        {
            // TextBkgnd, DefaultTabStop and TextBkgndTrans are plain cells, handled entirely by
            // the base Load.
            Load(m_TextBlock.TextBkgnd);
        }


        public void LoadDefaultTabStop()
        {
            Load(m_TextBlock.DefaultTabStop);
        }


        public void LoadTextDirection()
        {
            // Same two-step read as VerticalAlign: the ISet part first, then the integer cast to
            // TextDirectionValue without validation.
            Load(m_TextBlock.TextDirection.ISet);
            m_TextBlock.TextDirection.Value = (TextDirectionValue)this.XmlHelper.GetInt();
        }


        public void LoadTextBkgndTrans()
        {
            Load(m_TextBlock.TextBkgndTrans);
        }


        #endregion

        #region Write


        public void SaveLeftMargin(string element)
        {
            // Each saver gets the tag name from the caller and writes the cell under it.
            Save(element, m_TextBlock.LeftMargin);
        }


        public void SaveRightMargin(string element)
        {
            Save(element, m_TextBlock.RightMargin);
        }


        public void SaveTopMargin(string element)
        {
            Save(element, m_TextBlock.TopMargin);
        }


        public void SaveBottomMargin(string element)
        {
            Save(element, m_TextBlock.BottomMargin);
        }


        public void SaveVerticalAlign(string element)
        {
            // Writes the ISet part with the enum converted to its int, mirroring the two-step load
            // so the value round-trips.
            Save(element, m_TextBlock.VerticalAlign.ISet, (int)m_TextBlock.VerticalAlign.Value);
        }


        public void SaveTextBkgnd(string element)
        {
            Save(element, m_TextBlock.TextBkgnd);
        }


        public void SaveDefaultTabStop(string element)
        {
            Save(element, m_TextBlock.DefaultTabStop);
        }


        public void SaveTextDirection(string element)
        {
            // Same pattern as VerticalAlign: the ISet part and the enum as an int.
            Save(element, m_TextBlock.TextDirection.ISet, (int)m_TextBlock.TextDirection.Value);
        }


        public void SaveTextBkgndTrans(string element)
        {
            // The last saver in the table; its loader, LoadTextBkgndTrans, uses the same cell.
            Save(element, m_TextBlock.TextBkgndTrans);
        }
        #endregion


        #endregion  //Methods

    }
}
