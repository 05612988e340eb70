/*
 * Defines the byte codes that tell formula token kinds apart; the abstract class declares nothing
 * beyond these constants. Operators take one unbroken run of codes, literal and special codes
 * follow it, and most operand kinds come in three variants whose codes differ by fixed steps of
 * 32. Pseudo codes sit at the top of the byte range, apart from every other code here.
 */
using Aspose.Cells.Calculation.Model;
using Aspose.Cells.FormulaConvert;
using Aspose.Cells.FormulaConvert.FromXls;
using Aspose.Cells.Calculation;
using Aspose.Cells.FormulaConvert.ToXls;
using Aspose.Cells.FormulaConvert.ToXlsX;
namespace Aspose.Cells.FormulaModel
{
    ///
    /// Formula Token
    ///
    internal abstract class FormulaToken
    {

                /// <summary>
                /// The two header codes sit below all operator codes, and 0x00 is given to no token
                /// in this class.
                /// </summary>
                public const byte HEADER_EXP = 0x01;
                public const byte HEADER_TBL = 0x02;
                /// <summary>
                /// Operator codes run from 0x03 to 0x15 without a gap, so one range check from
                /// OPR_ADD to OPR_PAREN covers all of them.
                /// </summary>
                public const byte OPR_ADD = 0x03;
                public const byte OPR_MINUS = 0x04;
                public const byte OPR_MULTIPLE = 0x05;
                public const byte OPR_DIV = 0x06;
                public const byte OPR_POWER = 0x07;
                public const byte OPR_CONCAT = 0x08;
                public const byte OPR_LT = 0x09;
                public const byte OPR_LE = 0x0a;
                public const byte OPR_EQ = 0x0b;
                public const byte OPR_GE = 0x0c;
                public const byte OPR_GT = 0x0d;
                public const byte OPR_NE = 0x0e;
                public const byte OPR_INTERSECT = 0x0f;
                public const byte OPR_LIST = 0x10;
                public const byte OPR_RANGE = 0x11;
                public const byte OPR_UPLUS = 0x12;
                public const byte OPR_UMINUS = 0x13;
                public const byte OPR_PERCENT = 0x14;
                public const byte OPR_PAREN = 0x15;

                /// <summary>
                /// Literal and special codes continue from 0x16, but the numbering skips 26 and 27
                /// between ATTR and ERROR, so neither value names a token here.
                /// </summary>
                public const byte MISS = 0x16;
                public const byte STRING = 0x17;
                public const byte ELF = 0x18;
                public const byte ATTR = (byte)25;

                public const byte ERROR = (byte)28;
                public const byte BOOL = (byte)29;
                public const byte INT = (byte)30;
                public const byte DOUBLE = (byte)31;
                /// <summary>
                /// Each operand kind has three codes: _V is the _R code plus 32 and _A is the _R
                /// code plus 64. For example ARRAY is 32, 64, 96 and REF is 36, 68, 100. The
                /// variant therefore sits in bits 5 and 6 (0x20, 0x40, 0x60), and the low five bits
                /// are shared by all three codes, e.g. 4 for REF.
                /// </summary>
                public const byte ARRAY_R = (byte)32;
                public const byte ARRAY_V = (byte)64;
                public const byte ARRAY_A = (byte)96;
                public const byte FUNCFIX_R = (byte)33;
                public const byte FUNCFIX_V = (byte)65;
                public const byte FUNCFIX_A = (byte)97;
                public const byte FUNCVAR_R = (byte)34;
                public const byte FUNCVAR_V = (byte)66;
                public const byte FUNCVAR_A = (byte)98;
                public const byte NAME_R = (byte)35;
                public const byte NAME_V = (byte)67;
                public const byte NAME_A = (byte)99;
                public const byte REF_R = (byte)36;
                public const byte REF_V = (byte)68;
                public const byte REF_A = (byte)100;
                public const byte AREA_R = (byte)37;
                public const byte AREA_V = (byte)69;
                public const byte AREA_A = (byte)101;
                public const byte MEMAREA_R = (byte)38;
                public const byte MEMAREA_V = (byte)70;
                public const byte MEMAREA_A = (byte)102;
                public const byte MEMERR_R = (byte)39;
                public const byte MEMERR_V = (byte)71;
                public const byte MEMERR_A = (byte)103;
                public const byte MEMNO_R = (byte)40;
                public const byte MEMNO_V = (byte)72;
                public const byte MEMNO_A = (byte)104;
                public const byte MEMFUNC_R = (byte)41;
                public const byte MEMFUNC_V = (byte)73;
                public const byte MEMFUNC_A = (byte)105;

                public const byte REFERR_R = (byte)42;
                public const byte REFERR_V = (byte)74;
                public const byte REFERR_A = (byte)106;

                public const byte AREAERR_R = (byte)43;
                public const byte AREAERR_V = (byte)75;
                public const byte AREAERR_A = (byte)107;

                public const byte REFN_R = (byte)44;
                public const byte REFN_V = (byte)76;
                public const byte REFN_A = (byte)108;

                public const byte AREAN_R = (byte)45;
                public const byte AREAN_V = (byte)77;
                public const byte AREAN_A = (byte)109;
                public const byte MEMAREAN_R = (byte)46;
                public const byte MEMAREAN_V = (byte)78;
                public const byte MEMAREAN_A = (byte)110;
                public const byte NOMEMN_R = (byte)47;
                public const byte NOMEMN_V = (byte)79;
                public const byte NOMEMN_A = (byte)111;

                /// <summary>
                /// The _R codes jump from 47 to 57 here, so 48 to 56 and their +32 and +64
                /// counterparts name no token in this class.
                /// </summary>
                public const byte NAMEX_R = (byte)57;
                public const byte NAMEX_V = (byte)89;
                public const byte NAMEX_A = (byte)121;

                /// <summary>
                /// The 3D kinds keep the same +32 and +64 step, and AREAERR3D_A at 125 is the
                /// highest code outside the pseudo range.
                /// </summary>
                public const byte REF3D_R = (byte)58;
                public const byte REF3D_V = (byte)90;
                public const byte REF3D_A = (byte)122;
                public const byte AREA3D_R = (byte)59;
                public const byte AREA3D_V = (byte)91;
                public const byte AREA3D_A = (byte)123;
                public const byte REFERR3D_R = (byte)60;
                public const byte REFERR3D_V = (byte)92;
                public const byte REFERR3D_A = (byte)124;
                public const byte AREAERR3D_R = (byte)61;
                public const byte AREAERR3D_V = (byte)93;
                public const byte AREAERR3D_A = (byte)125;

                /// <summary>
                /// Pseudo codes take 247 to 255 except 254, all above every other code here, so a
                /// test of code &gt;= PSEUDO_TABLE singles them out.
                /// </summary>
                public const byte PSEUDO_TABLE = (byte)247;
                public const byte PSEUDO_NAME = (byte)0xf8;
                public const byte PSEUDO_FUNCTION = (byte)0xf9;
                public const byte PSEUDO_ADDRESS = (byte)0xfa;
                public const byte PSEUDO_RANGE = (byte)0xfb;
                public const byte PSEUDO_REF = (byte)0xfc;
                public const byte PSEUDO_BRACKET = (byte)0xfd;
                public const byte PSEUDO_UNKNOWN = (byte)0xff;



        
    }
}
