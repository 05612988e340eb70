/*
 * Supplies a fixed set of passwords and protection types given once at construction. The open,
 * write and workbook getters return the stored values unchanged. Per-sheet answers come from three
 * parallel arrays: a case-insensitive scan of the sheet names finds the first matching position,
 * and that same position is read in the password or type array. A missing sheet, or a null array,
 * yields an empty password or ProtectionType.None rather than an error.
 */
using Aspose.Cells.Internal.IO;
using Aspose.Cells.Internal.Porting;
using Aspose.Cells.Utils;
using System;

namespace Aspose.Cells.LowCode
{
    /// <summary>
    /// Single password provider  
    /// </summary>
    internal class LowCodeProtectionProviderStatic : AbstractLowCodeProtectionProvider
    {
        private readonly string mOpenPassword;
        private readonly string mWritePassword;
        private readonly string mWorkbookPassword;
        private readonly ProtectionType mWorkbookType;
        /// <summary>
        /// Parallel to mSheetPasswords and mSheetTypes: entry i of each belongs to the sheet named
        /// mSheetNames[i], so the other two arrays must be at least as long as this one.
        /// </summary>
        private readonly string[] mSheetNames;
        private readonly string[] mSheetPasswords;
        private readonly ProtectionType[] mSheetTypes;
        internal LowCodeProtectionProviderStatic(string readPassword,
       string writePassword,
       string worbookPassword,
       ProtectionType workbookType,
       string[] sheetNames,
       string[] sheetPasswords,
       ProtectionType[] sheetTypes
        )
        {
            this.mOpenPassword = readPassword;
            this.mWritePassword = writePassword;
            this.mWorkbookPassword = worbookPassword;
            this.mWorkbookType = workbookType;
            this.mSheetNames = sheetNames;
            this.mSheetPasswords = sheetPasswords;
            this.mSheetTypes = sheetTypes;
        }


        public override string GetOpenPassword()
        {
            return this.mOpenPassword;
        }

        public override string GetWritePassword()
        {
            return this.mWritePassword;
        }


        public override string GetWorkbookPassword()
        {
            return mWorkbookPassword;
        }

        public override ProtectionType GetWorkbookProtectionType()
        {
            return mWorkbookType;
        }

        /// <summary>
        /// First case-insensitive match wins; with names {"Data","Summary"} and passwords
        /// {"a","b"}, asking for "summary" returns "b" and asking for "Other" returns "".
        /// </summary>
        public override string GetWorksheetPassword(string sheetName)
        {
            if (this.mSheetNames == null || this.mSheetPasswords == null)
            {
                return "";
            }
            for (int i = 0; i < this.mSheetNames.Length; i++)
            {
                if (PalString.EqualsIgnoreCase(this.mSheetNames[i], sheetName))
                {
                    return this.mSheetPasswords[i];
                }
            }
            return "";
        }

        /// <summary>
        /// Same lookup as GetWorksheetPassword, but it reads mSheetTypes and falls back to
        /// ProtectionType.None.
        /// </summary>
        public override ProtectionType GetWorksheetProtectionType(string sheetName)
        {
            if (this.mSheetNames == null || this.mSheetTypes == null)
            {
                return ProtectionType.None;
            }
            for (int i = 0; i < this.mSheetNames.Length; i++)
            {
                if (PalString.EqualsIgnoreCase(this.mSheetNames[i], sheetName))
                {
                    return this.mSheetTypes[i];
                }
            }
            return ProtectionType.None;
        }
    }

}
