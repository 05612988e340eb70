/*
 * Models one node of a tagged PDF's logical structure tree, holding its structure type, parent and
 * page references, optional alternate text and an ordered list of kids. Kids are either child
 * structure elements or other indirect objects, which are referenced by indirect reference, or
 * marked-content ids kept as strings. Parents must exist before children are added, because Add
 * and Insert copy the parent's current IndirectReference into the child. WriteToPdf emits this
 * element's dictionary first and then recursively writes every indirect kid, so a whole subtree is
 * serialized depth-first from one call.
 */
using Aspose.Cells.Internal.Porting;
using System;
using System.Collections;
using System.Text;
namespace Aspose.Cells.Internal.Rendering
{
    /// <summary>
    /// PDF Element的表示。
    /// </summary>
    internal class PdfStructElement : PdfIndirectObject
    {
        #region Constantes
        /// <summary>
        /// Structure type names used as the /S value; those without a standard PDF meaning are
        /// mapped to standard types by the role map written by PdfStructTreeRoot.
        /// </summary>
        internal const string WorkbookType = "/Workbook";
        internal const string WorksheetType = "/Worksheet";
        internal const string HeaderType = "/Header";
        internal const string FooterType = "/Footer";
        internal const string FootNoteType = "/Footnote";
        internal const string EndNoteType = "/EndNote";
        internal const string ChartType = "/Chart";
        internal const string ChartsheetType = "/Chartsheet";
        internal const string TextboxType = "/Textbox";
        internal const string AnnotationType = "/Annotation";
        internal const string ArtifactType = "/Artifact";
        internal const string ShapeType = "/Shape";
        internal const string DocumentType = "/Document";
        internal const string PartType = "/Part";
        internal const string SectType = "/Sect";
        internal const string NoteType = "/Note";
        internal const string TableType = "/Table";
        internal const string TableRowType = "/TR";
        internal const string TableDataType = "/TD";
        /// <summary>
        /// Holds "/P", which is also the key name under which WriteToPdf stores the parent
        /// reference.
        /// </summary>
        internal const string ParagraphType = "/P";
        internal const string FigureType = "/Figure";
        internal const string SpanType = "/Span";
        internal const string LinkType = "/Link";
        #endregion

        #region Champs

        /// <summary>
        /// 结构元素类型
        /// </summary>
        private string _structType;

        /// <summary>
        /// 父结构元素间接引用
        /// </summary>
        private string _parentIndirectRef;

        /// <summary>
        /// 引用的页面间接引用
        /// </summary>
        private string _pageIndirectRef;

        /// <summary>
        /// 内容元素
        /// </summary>
        private ArrayList _kids;

        ///<summary> 
        ///用于存储PDF结构树中元素的替代文本。
        ///</summary>
        private string mAltText = null;
        #endregion

        #region Constructeur

        /// <summary>
        /// The kid list starts empty, and parent and page references stay null until assigned by a
        /// parent's Add/Insert or by the PageIndirectRef setter.
        /// </summary>
        public PdfStructElement(PdfContext context, string structType)
            : base(context)
        {
            _structType = structType;
            _kids = new ArrayList();
        }
        #endregion
        #region write 函数
        /// <summary>
        /// 写入PDF流。
        /// </summary>
        /// <param name="writer"></param>
        public override void WriteToPdf(PdfIndirectObjectWriter writer)
        {
            writer.WriteStartIndirect(this);
            writer.WriteDictionaryStart();
            // Alternate text is emitted as a literal string only when it is non-empty, so a null
            // or "" value leaves /Alt out.
            if (!String.IsNullOrEmpty(mAltText))
            {
                writer.WriteDictionaryEntryLiteral("/Alt", mAltText);
            }

            // Builds the /K array: indirect kids contribute their "n g R"-style reference and
            // every other kid is appended as its string form, so an mcid added as 3 appears as the
            // bare number 3; an empty kid list yields "[ ]".
            StringBuilder kids = new StringBuilder();
            kids.Append("[ ");
            foreach (object kid in _kids)
            {
                if (kid is PdfIndirectObject)
                {
                    PdfIndirectObject indirectKid = (PdfIndirectObject)kid;
                    kids.Append(indirectKid.IndirectReference);
                    kids.Append(" ");
                }
                else
                {
                    kids.Append(kid);
                    kids.Append(" ");
                }
            }
            kids.Append("]");
            writer.WriteDictionaryEntry("/K", kids.ToString());
            // Writes the parent reference under the /P key.
            writer.WriteDictionaryEntry(PdfStructElement.ParagraphType, _parentIndirectRef);
            // /Pg is written only when a page reference was set.
            if (!String.IsNullOrEmpty(_pageIndirectRef))
            {
                writer.WriteDictionaryEntry("/Pg", _pageIndirectRef);
            }
            writer.WriteDictionaryEntry("/S", _structType);
            writer.WriteDictionaryEntry("/Type", "/StructElem");
            writer.WriteDictionaryEnd();
            writer.WriteEndIndirect();
            // Called after WriteEndIndirect so each child object is written as its own separate
            // indirect object, following this one.
            WriteKidsToPdf(writer);
        }
        /// <summary>
        /// Only indirect-object kids are written here; marked-content ids exist solely inside the
        /// /K array.
        /// </summary>
        private void WriteKidsToPdf(PdfIndirectObjectWriter writer)
        {
            foreach (object kid in _kids)
            {
                if (kid is PdfIndirectObject)
                {
                    PdfIndirectObject indirectKid = (PdfIndirectObject)kid;
                    indirectKid.WriteToPdf(writer);
                }
            }
        }
        #endregion
        #region itemfunére

        /// <summary>
        /// 添加结构元素。
        /// </summary>
        /// <param name="structElement"></param>
        public int Add(PdfStructElement structElement)
        {
            // The child's parent pointer is taken from this element's reference at the time of the
            // call.
            structElement.ParentIndirectRef = this.IndirectReference;
            return _kids.Add(structElement);
        }

        /// <summary>
        /// 插入结构元素。
        /// </summary>
        /// <param name="index"></param>
        /// <param name="structElement"></param>
        public void Insert(int index, PdfStructElement structElement)
        {
            structElement.ParentIndirectRef = this.IndirectReference;
            _kids.Insert(index, structElement);
        }

        /// <summary>
        /// 添加结构元素Kid。
        /// </summary>
        /// <param name="mcid"></param>
        public int Add(int mcid)
        {
            // The marked-content id is stored as its string form and written verbatim into /K.
            return _kids.Add(PalFormatter.IntToStr(mcid));
        }

        /// <summary>
        /// 添加结构元素Kid。
        /// </summary>
        /// <param name="pdfObj"></param>
        public int Add(PdfIndirectObject pdfObj)
        {
            // Unlike the structure-element overloads, this one leaves the added object's parent
            // reference untouched.
            return _kids.Add(pdfObj);
        }
        #endregion
        #region Propriétés

        /// <summary>
        /// 获取 Kids.
        /// </summary>
        public ArrayList Kids
        {
            // Returns the live list, so changes made through it show up in the next WriteToPdf.
            get { return _kids; }
        }

        /// <summary>
        /// 获取／设置 父结构元素间接引用
        /// </summary>
        public string ParentIndirectRef
        {
            get { return _parentIndirectRef; }
            set { _parentIndirectRef = value; }
        }

        /// <summary>
        /// 获取／设置 页面间接引用
        /// </summary>
        public string PageIndirectRef
        {
            get { return _pageIndirectRef; }
            set { _pageIndirectRef = value; }
        }

        /// <summary>
        /// 获取 结构元素类型
        /// </summary>
        public string StructType
        {
            get { return _structType; }
        }

        /// <summary>
        /// 获取／设置替代文本（辅助功能工具的描述）。
        /// </summary>
        public string AltText
        {
            get { return mAltText; }
            set { mAltText = value; }
        }
        #endregion
    }
}
