/*
 * Reports whether the component is licensed by passing the local date, taken once at construction
 * as a yyyyMMdd string, to an evaluation check.
 */
using System;
using Aspose.Cells.Helper;

namespace Aspose.Cells
{
    [System.Reflection.Obfuscation(Feature = "Apply to member * when method or constructor: virtualization", Exclude = false)]
    internal class CellsLicense : ICellsLicense
    {
        string dt;

        internal CellsLicense()
        {
            dt = System.DateTime.Now.ToString("yyyyMMdd");
        }


        public bool IsLicensed() { return !CellsUtil.IsEvaluation(dt); }
    }
}
