/*
 * Abstract base for the settings that govern turning formulas into text and back: the target
 * workbook and worksheets, row and column limits, the process type, the file format and the
 * characters used as parameter, array-row, array-column and decimal separators. Every setting
 * except IsRC, IsZS and AllowInvalidName is readonly and fixed in one of two constructors. The
 * format-only constructor leaves Workbook and Worksheets null and derives everything from the file
 * format; the workbook constructor either takes locale separators from the workbook's
 * globalization settings or derives them from the file format as the other does.
 */
using Aspose.Cells.CellsSs;
using Aspose.Cells.FormulaModel.Tokens;
using Aspose.Cells.Internal.Porting;

namespace Aspose.Cells.FormulaModel
{
    /// <summary>
    /// To do with formula expression
    /// </summary>
    abstract class FormulaExpressionRelInfo : FormulaBaseRelInfo
    {
        ///////////////////////////////////////////////////////////////
        ///
        /// properties
        ///
        ///////////////////////////////////////////////////////////////
        [CXXRawPointerMember]
        public readonly Workbook Workbook;
        [CXXRawPointerMember]
        public readonly WorksheetCollection Worksheets;
        /// <summary>
        /// Drives IsXlsFormat and the row and column limits below.
        /// </summary>
        public readonly bool Is2003;
        /// <summary>
        /// Largest row and column indexes: 65535 and 255 for the old binary formats, 1048575 and
        /// 16383 otherwise.
        /// </summary>
        public readonly int MaxRowIndex;
        public readonly int MaxColumnIndex;
        public readonly CellsProcessType ProcessType;
        public readonly bool LocaleDependent;       //用本地化形式存储，导出时不允许是999格式
        public readonly bool UseSupbookIndex;       //是否使用序号代表工作簿
        public readonly bool IsOD;                  //OpenDocument、FODS及Staroffice XML共用一种公式格式
        public readonly bool IsNumbers;             //苹果版Excel类型,Numbers用的方言类似OpenDocument
        public readonly FileFormatType FileFormat;  //这个属性会影响到个别功能函数的分隔符
        public readonly char DecimalSeparator;      //一般是点.  有些新版Excel和ODF可以输出其它的小数点符号
        public readonly char SeparatorParam;        //连续函数参数的分隔符
        public readonly char SeparatorArrayRows;    //行数组分隔符
        public readonly char SeparatorArrayCols;    //列数组分隔符

        /// <summary>
        /// Mutable, unlike the settings above, and false by default.
        /// </summary>
        internal bool IsRC = false;
        internal bool IsZS = false;                 //如果IsRC为真，是否用z+ s+代替	RC[-1]
        internal bool AllowInvalidName = false;     //是否允许名称没有定义，避免导出时抛异常。用于 FunctionGroup.User 的导出 

        ////////////////////////////////////////////////////////////////
        ///
        /// Constructors
        /// 
        ////////////////////////////////////////////////////////////////
        protected FormulaExpressionRelInfo(CellsProcessType processType, FileFormatType ff)
        {
            // No workbook is attached, so GetWorkbook in this base class returns null.
            this.Workbook = null;
            Worksheets = null;
            this.LocaleDependent = false;
            ProcessType = processType;
            FileFormat = ff;

            bool useSupbookIndex = false;
            bool isOD = false;
            bool isNumbers = false;
            bool is2003 = false;
            // Defaults kept by every format the switch does not change: comma between parameters
            // and array columns, semicolon between array rows.
            char separatorParam = ',';
            char separatorArrayRows = ';';
            char separatorArrayCols = ',';

            
            switch (ff)
            {
                case FileFormatType.Excel97To2003:
                case FileFormatType.Excel95:
                case FileFormatType.Excel4:
                case FileFormatType.Excel3:
                case FileFormatType.Excel2:
                    // Only this constructor derives Is2003 from the format; Excel 97-2003 and the
                    // older Excel formats listed here get the smaller limits.
                    is2003 = true;
                    break;
                case FileFormatType.Ods:
                case FileFormatType.Fods:
                case FileFormatType.Sxc:
                    // OpenDocument separators apply only while saving or loading; any other
                    // process type keeps the defaults even for these formats.
                    if (processType == CellsProcessType.Saving ||
                        processType == CellsProcessType.Loading)
                    {
                        isOD = true;
                        separatorParam = ';';
                        separatorArrayRows = '|';
                        separatorArrayCols = ';';
                    }
                    break;
                case FileFormatType.Xlsx:
                case FileFormatType.Xlsm:
                case FileFormatType.Xltx:
                case FileFormatType.Xltm:
                case FileFormatType.Xlsb:
                    // The OOXML formats refer to workbooks by index only while saving or loading.
                    useSupbookIndex = processType == CellsProcessType.Saving ||
                        processType == CellsProcessType.Loading;
                    break;
                case FileFormatType.Numbers:
                case FileFormatType.Numbers35:  //独特的格式
                    // Numbers files set IsNumbers whatever the process type.
                    isNumbers = true;
                    break;
            }

            this.Is2003 = is2003;
            if (is2003)
            {
                this.MaxRowIndex = 0x0000FFFF;
                this.MaxColumnIndex = 0x000000FF;
            }
            else
            {
                this.MaxRowIndex = 0x000FFFFF;
                this.MaxColumnIndex = 0x00003FFF;
            }
            this.UseSupbookIndex = useSupbookIndex;
            this.IsOD = isOD;
            this.IsNumbers = isNumbers;
            this.SeparatorParam = separatorParam;
            this.SeparatorArrayRows = separatorArrayRows;
            this.SeparatorArrayCols = separatorArrayCols;
            // The decimal separator is '.' for every file format here.
            this.DecimalSeparator = '.';
        }

        protected FormulaExpressionRelInfo(Workbook workbook, CellsProcessType processType,
            bool local, FileFormatType ff, bool is2003)
        {
            this.Workbook = workbook;
            this.Worksheets = workbook.Worksheets;
            LocaleDependent = local;
            ProcessType = processType;
            FileFormat = ff;
            // Here Is2003 comes from the caller and is not derived from the format, so the switch
            // below has no case for the old Excel formats.
            Is2003 = is2003;
            if (is2003)
            {
                MaxRowIndex = 0x0000FFFF;
                MaxColumnIndex = 0x000000FF;
            }
            else
            {
                MaxRowIndex = 0x000FFFFF;
                MaxColumnIndex = 0x00003FFF;
            }
            if (local)
            {
                WorkbookSettings settings = workbook.Settings;
                //用本地化格式存储，而不是标准英文格式存储。
                //本地化formulaPool会很大，所以从标准英文格式重新存储
                //但应保证一次导出，而不是分多次导出，否则算法不足以控制逗号和分号的顺序
                GlobalizationSettings glbSettings = settings.GlobalizationSettings;
                // All four separators come from the workbook settings, and the index, OpenDocument
                // and Numbers modes are all off whatever the format.
                this.SeparatorParam = glbSettings.ListSeparator;
                this.SeparatorArrayRows = glbSettings.RowSeparatorOfFormulaArray;
                this.SeparatorArrayCols = glbSettings.ColumnSeparatorOfFormulaArray;
                this.DecimalSeparator = settings.FormatRelInfo.LocaleNumberFormatConstants.NumberDecimalSeparator;

                //不需要用序号代表工作簿
                this.UseSupbookIndex = false;
                this.IsOD = false;
                this.IsNumbers = false;
            }
            else
            {
                bool useSupbookIndex = false;
                bool isOD = false;
                bool isNumbers = false;
                char separatorParam = ',';
                char separatorArrayRows = ';';
                char separatorArrayCols = ',';

                FileFormatType oriFF;
                // An Unknown format during saving or loading falls back to the workbook's own
                // format: with an Ods workbook being saved, parameters are split by ';', array
                // rows by '|' and array columns by ';'. For other process types Unknown matches no
                // case and the defaults stay.
                if (ff == FileFormatType.Unknown && (processType == CellsProcessType.Saving ||
                    processType == CellsProcessType.Loading))
                    oriFF = workbook.FileFormat;
                else
                    oriFF = ff;

                switch (oriFF)
                {
                    case FileFormatType.Ods:
                    case FileFormatType.Fods:
                    case FileFormatType.Sxc:
                        //导出数表公式时没有转换成函数，OpenOffice会计算不了
                        if (processType == CellsProcessType.Saving ||
                            processType == CellsProcessType.Loading)
                        {
                            //SourceBook中是序号代表工作簿
                            isOD = true;
                            separatorParam = ';';
                            separatorArrayRows = '|';
                            separatorArrayCols = ';';
                        }
                        break;
                    case FileFormatType.Xlsx:
                    case FileFormatType.Xlsm:
                    case FileFormatType.Xltx:
                    case FileFormatType.Xltm:
                    case FileFormatType.Xlsb:
                        useSupbookIndex = processType == CellsProcessType.Saving ||
                            processType == CellsProcessType.Loading;
                        break;
                    case FileFormatType.Numbers:
                    case FileFormatType.Numbers35:  //独特的格式
                        isNumbers = true;
                        break;
                }
                this.UseSupbookIndex = useSupbookIndex;
                this.IsOD = isOD;
                this.IsNumbers = isNumbers;
                this.SeparatorParam = separatorParam;
                this.SeparatorArrayRows = separatorArrayRows;
                this.SeparatorArrayCols = separatorArrayCols;
                this.DecimalSeparator = '.';
            }
        }

        ///////////////////////////////////////////////////////////////
        ///
        /// information methods
        ///
        ///////////////////////////////////////////////////////////////
        public void ClearSheet()
        {
            // Sheet is inherited; after this call it is null.
            this.Sheet = null;
        }
        public override bool NeedExpression
        {
            // True for every expression info in this family.
            get { return true; }
        }

        public override bool IsXlsFormat
        {
            get { return Is2003; }
        }

        public override Workbook GetWorkbook()
        {
            return this.Workbook;
        }
        public override WorksheetCollection GetWorksheets()
        {
            return Worksheets;
        }
    }
}
