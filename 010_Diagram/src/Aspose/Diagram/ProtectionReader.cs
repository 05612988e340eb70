/*
 * Reads a shape's twenty lock settings from record data and resolves their formulas against
 * inherited protection. The FormulaRecordReader base gets the data, protection.aeys() and 24.
 * ReadValues fills each lock cell by index 0 to 19, and OnEndRead resolves each one with a value
 * read from the data and a mask bit. The inherited Protection comes from the master shape, or else
 * from a fill style chain.
 */
using Aspose.Diagram;

namespace Aspose.Diagram
{
    internal sealed class ProtectionReader : FormulaRecordReader
    {

        private Protection _protection;
        private byte[] _raw_data;
        public ProtectionReader(DocumentContext2 doc, Protection protection, BlockSegment t2s_mgr)
            : base(doc, t2s_mgr.GetData(), protection.aeys(), 24)
        {
            this._protection = protection;
            // Kept so OnEndRead can read the value at byte 20.
            this._raw_data = t2s_mgr.GetData();

        }
        public ProtectionReader(DocumentContext2 doc, Protection protection, byte[] _data)
            : base(doc, _data, protection.aeys(), 24)
        {
            this._protection = protection;
            this._raw_data = _data;
        }

        protected override void OnEndRead()
        {

            // The 32-bit value at byte 20 shifted right by 8, dropping its low byte; e.g.
            // 0x00000300 gives 3. The data must hold at least 24 bytes.
            int prop_type = BinaryConverter.ReadInt32(_raw_data, 20) >> 8;
            // May be null, in which case every lock is resolved with a null inherited formula.
            Protection ps = getProtection();
            // Lock index n pairs with mask bit 1 << n, matching the indexes ReadValue uses; e.g.
            // LockRotate has index 8 and mask 0x100.
            ResolveUnitFormula(_protection.LockWidth.Ufe, ps == null ? null : ps.LockWidth.Ufe, 0, prop_type, 0X01);
            ResolveUnitFormula(_protection.LockHeight.Ufe, ps == null ? null : ps.LockHeight.Ufe, 1, prop_type, 0X02);
            ResolveUnitFormula(_protection.LockMoveX.Ufe, ps == null ? null : ps.LockMoveX.Ufe, 2, prop_type, 0X04);
            ResolveUnitFormula(_protection.LockMoveY.Ufe, ps == null ? null : ps.LockMoveY.Ufe, 3, prop_type, 0X08);
            ResolveUnitFormula(_protection.LockAspect.Ufe, ps == null ? null : ps.LockAspect.Ufe, 4, prop_type, 0X010);
            ResolveUnitFormula(_protection.LockDelete.Ufe, ps == null ? null : ps.LockDelete.Ufe, 5, prop_type, 0X020);
            ResolveUnitFormula(_protection.LockBegin.Ufe, ps == null ? null : ps.LockBegin.Ufe, 6, prop_type, 0X040);
            ResolveUnitFormula(_protection.LockEnd.Ufe, ps == null ? null : ps.LockEnd.Ufe, 7, prop_type, 0X080);
            ResolveUnitFormula(_protection.LockRotate.Ufe, ps == null ? null : ps.LockRotate.Ufe, 8, prop_type, 0X0100);
            ResolveUnitFormula(_protection.LockCrop.Ufe, ps == null ? null : ps.LockCrop.Ufe, 9, prop_type, 0X0200);
            ResolveUnitFormula(_protection.LockVtxEdit.Ufe, ps == null ? null : ps.LockVtxEdit.Ufe, 10, prop_type, 0X0400);
            ResolveUnitFormula(_protection.LockTextEdit.Ufe, ps == null ? null : ps.LockTextEdit.Ufe, 11, prop_type, 0X0800);
            ResolveUnitFormula(_protection.LockFormat.Ufe, ps == null ? null : ps.LockFormat.Ufe, 12, prop_type, 0X01000);
            ResolveUnitFormula(_protection.LockGroup.Ufe, ps == null ? null : ps.LockGroup.Ufe, 13, prop_type, 0X02000);
            ResolveUnitFormula(_protection.LockCalcWH.Ufe, ps == null ? null : ps.LockCalcWH.Ufe, 14, prop_type, 0X04000);
            ResolveUnitFormula(_protection.LockSelect.Ufe, ps == null ? null : ps.LockSelect.Ufe, 15, prop_type, 0X08000);
            ResolveUnitFormula(_protection.LockCustProp.Ufe, ps == null ? null : ps.LockCustProp.Ufe, 16, prop_type, 0X010000);
            ResolveUnitFormula(_protection.LockFromGroupFormat.Ufe, ps == null ? null : ps.LockFromGroupFormat.Ufe, 17, prop_type, 0X020000);
            ResolveUnitFormula(_protection.LockThemeColors.Ufe, ps == null ? null : ps.LockThemeColors.Ufe, 18, prop_type, 0X040000);
            ResolveUnitFormula(_protection.LockThemeEffects.Ufe, ps == null ? null : ps.LockThemeEffects.Ufe, 19, prop_type, 0X080000);

        }

        protected override void ReadValues()
        {
            // Indexes run 0 to 19 across the two helpers, in the same order as in OnEndRead.
            protectionFlag();
            protectionFillProperty();
        }
        private Protection getProtection()
        {
            Protection ps = null;

            if (GetMasterShape() != null)
            {
                // The master's own Protection is used unless it is null or its aeyu() is true;
                // then its fill style chain is searched.
                if (GetMasterShape().Protection == null || GetMasterShape().Protection.aeyu())
                    ps = getProtection(GetMasterShape().FillStyle);
                else
                    ps = GetMasterShape().Protection;
            }
            else if (GetShapeState().waf() != null)
            {
                ps = getProtection(GetShapeState().waf().FillStyle);
            }
            else if (GetShapeState().wad() != null)
            {
                ps = getProtection(GetShapeState().wad().FillStyle);
            }

            return ps;
        }

        private Protection getProtection(StyleSheet ss)
        {
            Protection result = null;
            // Follows FillStyle links until a Protection whose aeyu() is false; if none qualifies,
            // the last one seen is returned, and a null start gives null.
            while (ss != null)
            {
                result = ss.Protection;
                if (!result.aeyu())
                    break;
                ss = ss.FillStyle;
            }
            return result;
        }

        private void protectionFlag()
        {
            ReadValue(_protection.LockWidth, 0);
        }
        private void protectionFillProperty()
        {
            ReadValue(_protection.LockHeight, 1);
            ReadValue(_protection.LockMoveX, 2);
            ReadValue(_protection.LockMoveY, 3);
            ReadValue(_protection.LockAspect, 4);
            ReadValue(_protection.LockDelete, 5);
            ReadValue(_protection.LockBegin, 6);
            ReadValue(_protection.LockEnd, 7);
            ReadValue(_protection.LockRotate, 8);
            ReadValue(_protection.LockCrop, 9);
            ReadValue(_protection.LockVtxEdit, 10);
            ReadValue(_protection.LockTextEdit, 11);
            ReadValue(_protection.LockFormat, 12);
            ReadValue(_protection.LockGroup, 13);
            ReadValue(_protection.LockCalcWH, 14);
            ReadValue(_protection.LockSelect, 15);
            ReadValue(_protection.LockCustProp, 16);
            ReadValue(_protection.LockFromGroupFormat, 17);
            ReadValue(_protection.LockThemeColors, 18);
            ReadValue(_protection.LockThemeEffects, 19);
        }
    }
}
