/*
 * File version attributes kept for the workbook. The constructor fills fixed defaults when passed
 * true; false leaves every field null.
 */
using System;

namespace Aspose.Cells.OpenXML
{
    internal class DataKeepFileVersion
    {
        internal String AppName = null;
        internal String LastEdited = null;
        internal String LowestEdited = null;
        internal String RupBuild = null;
        internal String CodeName = null;
        internal DataKeepFileVersion(bool init)
        {
            if (init)
            {
                AppName = "xl";
                LastEdited = "5";
                LowestEdited = "5";
                RupBuild = "9302";
            }
        }
    }
}
