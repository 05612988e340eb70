/*
 * Lists every supported file type through a lazy iterator: AllFileTypes yields the static FileType
 * fields one at a time, so nothing runs until a caller enumerates it. Each new enumeration starts
 * again from PDF and yields the same 149 entries in the same order. The entries are grouped by
 * family, with document formats first and source-code and configuration text extensions last. The
 * class is serializable and implements IEquatable<FileType>, so default equality checks such as
 * Contains on this sequence use that interface.
 */
using System;
using System.Collections.Generic;

namespace GalnoRas.Comparison.Result
{
    /// <summary>
    /// Represents Supported file types
    /// </summary>
    [Serializable]
    public sealed partial class FileType : IEquatable<FileType>
    {
        /// <summary>
        /// Gets all file types.
        /// </summary>
        /// <returns>File types collection.</returns>
        public static IEnumerable<FileType> AllFileTypes()
        {
            // PDF comes first, so a caller that takes only the first entry or stops early always
            // gets PDF.
            yield return PDF;

            // Word-processing documents and templates in binary, macro-enabled and XML forms, six
            // entries.
            yield return DOC;
            yield return DOCM;
            yield return DOCX;
            yield return DOT;
            yield return DOTM;
            yield return DOTX;

            // Spreadsheet formats, including templates and binary and macro-enabled workbooks.
            yield return XLS;
            yield return XLT;
            yield return XLSX;
            yield return XLTM;
            yield return XLSB;
            yield return XLSM;

            // Presentation formats: templates, slide shows and presentations, in older binary and
            // newer XML forms.
            yield return POT;
            yield return POTX;
            yield return PPS;
            yield return PPSX;
            yield return PPTX;
            yield return PPT;

            // Diagram drawings, stencils and templates in binary and XML forms.
            yield return VSDX;
            yield return VSD;
            yield return VSS;
            yield return VST;
            yield return VDX;

            yield return ONE;

            // OpenDocument text, presentation and spreadsheet files, plus their templates.
            yield return ODT;
            yield return ODP;
            yield return OTP;
            yield return ODS;
            yield return OTT;

            // Rich text, plain text, comma-separated values and web pages, including single-file
            // MHTML archives.
            yield return RTF;
            yield return TXT;
            yield return CSV;
            yield return HTML;
            yield return MHTML;

            yield return MOBI;

            // Image and drawing formats, from DICOM and DjVu to raster GIF, JPEG and PNG and
            // vector SVG.
            yield return DCM;
            yield return DJVU;
            yield return DWG;
            yield return DXF;
            yield return GIF;
            yield return JPEG;
            yield return PNG;
            yield return SVG;

            // Email messages in three storage formats.
            yield return EML;
            yield return EMLX;
            yield return MSG;

            yield return CAD;

            // From here to the end come 101 text-based extensions for source code, scripts,
            // patches, build files, markup and configuration. Each extension is listed on its own,
            // so aliases such as YAML and YML are separate entries.
            yield return AS;
            yield return AS3;
            yield return ASM;
            yield return BAT;
            yield return CMD;
            yield return C;
            yield return H;
            yield return CPP;
            yield return CC;
            yield return CXX;
            yield return HXX;
            yield return HH;
            yield return HPP;
            yield return CMAKE;
            yield return CS;
            yield return CSX;
            yield return CAKE;
            yield return DIFF;
            yield return PATCH;
            yield return REJ;
            yield return GROOVY;
            yield return GVY;
            yield return GRADLE;
            yield return HAML;
            yield return JS;
            yield return ES6;
            yield return MJS;
            yield return PAC;
            yield return JSON;
            yield return BOWERRC;
            yield return JSHINTRC;
            yield return JSCSRC;
            yield return WEBMANIFEST;
            yield return JSMAP;
            yield return HAR;
            yield return JAVA;
            yield return LESS;
            yield return LOG;
            yield return MAKE;
            yield return MK;
            yield return MD;
            yield return MKD;
            yield return MDWN;
            yield return MDOWN;
            yield return MARKDOWN;
            yield return MARKDN;
            yield return MDTXT;
            yield return MDTEXT;
            yield return ML;
            yield return MLI;
            yield return OBJC;
            yield return OBJCP;
            yield return PHP;
            yield return PHP4;
            yield return PHP5;
            yield return PHTML;
            yield return CTP;
            yield return PL;
            yield return PM;
            yield return POD;
            yield return T;
            yield return PSGI;
            yield return P6;
            yield return PL6;
            yield return PM6;
            yield return NQP;
            yield return PROP;
            yield return CFG;
            yield return CONF;
            yield return DIR;
            yield return PY;
            yield return RPY;
            yield return PYW;
            yield return CPY;
            yield return GYP;
            yield return GYPI;
            yield return PYI;
            yield return IPY;
            yield return RST;
            yield return RB;
            yield return ERB;
            yield return RJS;
            yield return GEMSPEC;
            yield return RAKE;
            yield return RU;
            yield return PODSPEC;
            yield return RBI;
            yield return SASS;
            yield return SCSS;
            yield return SCALA;
            yield return SBT;
            yield return SC;
            yield return SH;
            yield return BASH;
            yield return BASHRC;
            yield return EBUILD;
            yield return SQL;
            yield return DSQL;
            yield return VIM;
            yield return YAML;
            yield return YML;

        }
    }
}
