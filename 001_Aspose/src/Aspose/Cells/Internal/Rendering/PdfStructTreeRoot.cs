/*
 * Serializes the root of a tagged PDF's structure tree: it lists the top-level structure elements,
 * writes the parent tree as a number tree, and supplies a role map that maps the workbook-specific
 * structure types onto standard PDF types. Top-level elements are attached through Add, which
 * points each one back at the root; WriteToPdf then writes the root dictionary and hands off to
 * each kid, which in turn writes its own subtree. The parent tree list is filled by code using the
 * ParentTree property, and its count doubles as the next free key.
 */
using Aspose.Cells.Internal.Porting;
using System.Collections;
using System.Text;
namespace Aspose.Cells.Internal.Rendering
{
    /// <summary>
    /// 结构树根实例
    /// </summary>
    internal class PdfStructTreeRoot : PdfIndirectObject
    {		
        #region Champs

        /// <summary>
        /// PDF元素
        /// </summary>
        private ArrayList _kids;

        /// <summary>
        /// 父级关系链
        /// </summary>
        private ArrayList _parentTree;
        #endregion

        #region Constructeur
        public PdfStructTreeRoot(PdfContext context)
            : base(context)
        {
            _kids = new ArrayList();
            _parentTree = new ArrayList();
        }
        #endregion
        #region Propriétés
        /// <summary>
        /// 获取 _parentTree.
        /// </summary>
        public ArrayList ParentTree
        {
            get { return _parentTree; }
        }

        /// <summary>
        /// Keys are dense from zero, so the next key equals the count: with three entries the keys
        /// used are 0, 1 and 2 and this returns 3.
        /// </summary>
        public int ParentTreeNextKey
        {
            get { return _parentTree.Count; }
        }
        #endregion
        #region write 函数
        /// <summary>
        /// 写入PDF流
        /// </summary>
        /// <param name="writer"></param>
        public override void WriteToPdf(PdfIndirectObjectWriter writer)
        {
            writer.WriteStartIndirect(this);
            writer.WriteDictionaryStart();

            // Same /K construction as PdfStructElement: indirect kids by reference, anything else
            // by its string form.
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

            // Writes the parent tree as "<< /Nums [ key value ... ] >>"; for example, entry 0
            // holding two references becomes "0 [ 5 0 R 6 0 R ]", and a plain entry at 1 becomes
            // "1 value".
            kids = new StringBuilder();
            kids.Append("[ ");
            for (int index = 0; index < _parentTree.Count; index++)
            {
                kids.Append(PalFormatter.IntToStr(index));
                kids.Append(" ");
                object kid = _parentTree[index];
                if (kid is ArrayList)
                {
                    ArrayList arrayList = (ArrayList)kid;
                    kids.Append("[ ");
                    // The foreach casts each item to string, so nested lists must hold only
                    // reference strings.
                    foreach (string arrayItemRef in arrayList)
                    {
                        kids.Append(arrayItemRef);
                        kids.Append(" ");
                    }
                    kids.Append("] ");
                }
                else
                {
                    kids.Append(kid);
                    kids.Append(" ");
                }
            }
            kids.Append(" ]");
            writer.WriteDictionaryEntry("/ParentTree", "<< /Nums " + kids.ToString() + " >>");
            writer.WriteDictionaryEntry("/ParentTreeNextKey", ParentTreeNextKey);
            writer.WriteDictionaryEntry("/Type", "/StructTreeRoot");
            // The key is written raw and WriteRoleMap supplies the nested dictionary that forms
            // its value.
            writer.Write("/RoleMap");
            WriteRoleMap(writer);
            writer.WriteDictionaryEnd();
            writer.WriteEndIndirect();

            // Kids are written after the root object ends, so the whole tree is emitted by this
            // single call.
            WriteKidsToPdf(writer);
        }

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

        /// <summary>
        /// Maps each workbook-specific type to a standard one: workbook to Document, worksheets and
        /// chartsheets to Part, notes to Note, and the remaining types to Sect.
        /// </summary>
        private static void WriteRoleMap(PdfWriteToStream writer)
        {
            writer.WriteDictionaryStart();
            writer.WriteDictionaryEntry(PdfStructElement.WorkbookType, PdfStructElement.DocumentType);
            writer.WriteDictionaryEntry(PdfStructElement.WorksheetType, PdfStructElement.PartType);
            writer.WriteDictionaryEntry(PdfStructElement.HeaderType, PdfStructElement.SectType);
            writer.WriteDictionaryEntry(PdfStructElement.FooterType, PdfStructElement.SectType);
            writer.WriteDictionaryEntry(PdfStructElement.FootNoteType, PdfStructElement.NoteType);
            writer.WriteDictionaryEntry(PdfStructElement.EndNoteType, PdfStructElement.NoteType);
            writer.WriteDictionaryEntry(PdfStructElement.ChartType, PdfStructElement.SectType);
            writer.WriteDictionaryEntry(PdfStructElement.ChartsheetType, PdfStructElement.PartType);
            writer.WriteDictionaryEntry(PdfStructElement.TextboxType, PdfStructElement.SectType);
            writer.WriteDictionaryEntry(PdfStructElement.AnnotationType, PdfStructElement.SectType);
            writer.WriteDictionaryEntry(PdfStructElement.ArtifactType, PdfStructElement.SectType);
            writer.WriteDictionaryEntry(PdfStructElement.ShapeType, PdfStructElement.SectType);
            writer.WriteDictionaryEnd();

        }
        #endregion
        #region itemfunére

        /// <summary>
        /// 添加结构元素。
        /// </summary>
        /// <param name="structElement"></param>
        public int Add(PdfStructElement structElement)
        {
            // The root's reference becomes each top-level element's /P value.
            structElement.ParentIndirectRef = this.IndirectReference;
            return _kids.Add(structElement);
        }

        public ArrayList Kids
        {
            get { return _kids; }
        }
        #endregion
    }
}
