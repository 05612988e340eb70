/*
 * Reads an import warning set whose repeated formula warnings are each parsed by
 * ReadFormulaImportWarning into the same three fields of this instance. Because every warning
 * writes to those shared fields, after Read each field holds the value from the last warning that
 * carried it. A later warning without original_formula leaves an earlier warning's formula in
 * place.
 */
using Aspose.Cells.Protobufs;

namespace Aspose.Cells.Numbers13
{
    /// <summary>
    /// Protobuf message: TST.ImportWarningSetArchive
    /// </summary>
    internal class TSTImportWarningSetArchive
    {
        internal int formula_warning_type;
        internal string original_formula;
        internal string supplementary_text;
        internal TSTImportWarningSetArchive()
        {
            // -1 marks that no warning type has been read. It stays -1 when the set holds no
            // warnings.
            this.formula_warning_type = -1;
        }

        /// <summary>
        /// Protobuf message: TST.ImportWarningSetArchive
        /// 从 protobuf 消息中读取导入警告集的数据，并将其填充到自身属性中（例如 formula_warning_type）
        /// </summary>
        internal void Read(ImpProtobuf impProtobuf)
        {
            int length = impProtobuf.ReadLength();
            while (true)
            {
                ProtobufTag tag = impProtobuf.ReadTag();
                switch (tag.FieldIndex)
                {
                    case 0: return;

                    // repeated FormulaImportWarning formula_warnings = 1;
                    case 1: ReadFormulaImportWarning(impProtobuf); break;
                    default: impProtobuf.SkipField(tag.WireType); break;
                }
            }
        }
        /// <summary>
        /// 解析单个 FormulaImportWarning 消息
        /// </summary>
        private void ReadFormulaImportWarning(ImpProtobuf impProtobuf)
        {
            int length = impProtobuf.ReadLength();
            while (true)
            {
                ProtobufTag tag = impProtobuf.ReadTag();
                switch (tag.FieldIndex)
                {
                    case 0: return;

                    // FormulaImportWarningType formula_warning_type = 1;
                    case 1:
                        // The int from ReadEnum is stored as is, without being checked against
                        // known types.
                        this.formula_warning_type = impProtobuf.ReadEnum();
                        break;

                    // string original_formula = 2;
                    case 2: original_formula = impProtobuf.ReadString(); break;

                    // string supplementary_text = 3;
                    case 3:
                        this.supplementary_text = impProtobuf.ReadString();
                        break;
                    default: impProtobuf.SkipField(tag.WireType); break;
                }
            }
        }
    }
}
