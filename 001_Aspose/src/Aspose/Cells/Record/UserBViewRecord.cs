/*
 * Fills a workbook custom-view record from a CustomWorkbookView. It holds the active tab, view
 * GUID, window rectangle, tab bar width, two flag words, the merge interval and the view name. The
 * record id is set at construction, but Length and data exist only after SetData runs.
 */
using System;
using System.Text;

namespace Aspose.Cells.Record
{
    /// <summary>
    /// 记录
    /// </summary>
    internal class UserBViewRecord : BIFFRecord
    {

        /// <summary>
        /// 初始化新实例
        /// </summary>
        internal UserBViewRecord()
        {
            this.Identifier = 0x01A9;
        }

        /// <summary>
        /// 设置数据
        /// </summary>
        /// <param name="cView">定制窗体视图</param>
        internal void SetData(CustomWorkbookView cView)
        {
            byte[] stringData = BiffStringHelper.GetStringData(cView.Name);
            // The fixed fields end at offset 50, where WriteString puts the name; Length adds 53
            // to the encoded name size, and the first 4 bytes stay zero.
            this.Length = (short)(53 + stringData.Length);
            this.data = new byte[Length];
            int i = 4;
            Array.Copy(BitConverter.GetBytes(cView.ActiveTabId), 0, this.data, i, 2);
            // The tab id takes 2 bytes but the cursor moves 4, leaving bytes 6 and 7 zero; the
            // GUID then fills 8 to 23 and the window rectangle 24 to 39.
            i += 4;
            Array.Copy(cView.Guid.ToByteArray(), 0, this.data, i, 16);
            i += 16;
            Array.Copy(BitConverter.GetBytes(cView.Left), 0, this.data, i, 4);
            Array.Copy(BitConverter.GetBytes(cView.Top), 0, this.data, i + 4, 4);
            Array.Copy(BitConverter.GetBytes(cView.Width), 0, this.data, i + 8, 4);
            Array.Copy(BitConverter.GetBytes(cView.Height), 0, this.data, i + 12, 4);
            i += 16;
            Array.Copy(BitConverter.GetBytes(cView.SheetTabBarWidth), 0, this.data, i, 2);
            i += 2;
            // The first flag word, at offset 42, combines display options with a comment mode in
            // bits 0x04/0x08 and an object mode in 0x100/0x200. Formula bar, status bar and
            // comment indicator together give 0x07. Only the low 2 bytes are copied.
            int num2 = 0;
            if (cView.DisplayFormulaBar) num2 |= 1;
            if (cView.DisplayStatusBar) num2 |= 2;
            switch (cView.CommentDisplayType)
            {
                case CommentDisplayType.None:
                    break;
                case CommentDisplayType.Indicator:
                    num2 |= 4;
                    break;
                case CommentDisplayType.CommentAndIndicator:
                    num2 |= 8;
                    break;
            }
            if (cView.DisplayHScrollBar) num2 |= 0x10;
            if (cView.DisplayVScrollBar) num2 |= 0x20;
            if (cView.DisplayTabBar) num2 |= 0x40;
            if (cView.IsMaximized) num2 |= 0x80;
            switch (cView.ObjectDisplayType)
            {
                case ObjectDisplayType.All:
                    break;
                case ObjectDisplayType.Placeholder:
                    num2 |= 0x100;
                    break;
                case ObjectDisplayType.None:
                    num2 |= 0x200;
                    break;
            }
            if (cView.IsPrintSet) num2 |= 0x400;
            if (cView.HiddenRowColumn) num2 |= 0x800;
            if (cView.IsTabIdValid) num2 |= 0x1000;
            if (cView.IsAutoUpdated) num2 |= 0x2000;
            if (cView.AllMergeChanges) num2 |= 0x4000;
            if (cView.MergeAutomaticChanges) num2 |= 0x8000;
            Array.Copy(BitConverter.GetBytes(num2), 0, this.data, i, 2);
            // Bytes 44 and 45 are skipped; the second flag word, at 46, holds only the
            // personal-view and minimized bits.
            i += 4;
            num2 = 0;
            if (cView.IsPersonalView) num2 |= 1;
            if (cView.IsMinimized) num2 |= 2;
            Array.Copy(BitConverter.GetBytes(num2), 0, this.data, i, 2);
            i += 2;
            Array.Copy(BitConverter.GetBytes(cView.MergeTimeInterval), 0, this.data, i, 2);
            i += 2;
            BiffStringHelper.WriteString(this.data, i, stringData, cView.Name);
        }
    }
}
