/*
 * Assigns each known document extension an integer category code and answers lookups in both
 * directions: from an extension string or DocumentExtension to its category, and from a category
 * to all of its extensions. A static constructor fills one shared dictionary before first use, and
 * the instance methods only read it, so every instance sees the same table. String lookups go
 * through FileTypeMap.GetFileType first and then reuse the DocumentExtension overload. Anything
 * not registered comes back as Unknown (-1).
 */
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// File category registry
/// </summary>
internal sealed class FileCategoryMap
{
    /// <summary>
    /// Text documents
    /// </summary>
    public const int WORDS = 1;

    /// <summary>
    /// PDF files
    /// </summary>
    public const int PDF = 2;

    /// <summary>
    /// Presentation files
    /// </summary>
    public const int SLIDES = 3;

    /// <summary>
    /// Spreadsheet files
    /// </summary>
    public const int CELLS = 4;

    /// <summary>
    /// Image files
    /// </summary>
    public const int IMAGE = 5;

    /// <summary>
    /// Email files
    /// </summary>
    public const int EMAIL = 6;

    /// <summary>
    /// Diagram files
    /// </summary>
    public const int DIAGRAM = 7;

    /// <summary>
    /// Project files
    /// </summary>
    public const int PROJECT = 8;

    /// <summary>
    /// CAD files
    /// </summary>
    public const int CAD = 9;

    /// <summary>
    /// One Note files
    /// </summary>
    public const int NOTE = 10;

    /// <summary>
    /// Archive files
    /// </summary>
    public const int ARCHIVE = 11;

    /// <summary>
    /// 3D files
    /// </summary>
    public const int THREED = 12;

    /// <summary>
    /// Unknown file type
    /// </summary>
    public const int Unknown = -1;

    /// <summary>
    /// Keyed by DocumentExtension, with one of the category constants above as the value. It is
    /// static, so every FileCategoryMap instance shares this single table, and it is written only
    /// during type initialization.
    /// </summary>
    private static readonly Dictionary<DocumentExtension, int> _documentMap = new Dictionary<DocumentExtension, int>();

    /// <summary>
    /// Initializes the category dictionary
    /// </summary>
    static FileCategoryMap()
    {
        // Runs once, before any static member is accessed or the first instance is created, so the
        // map is full by the time GetCategory or GetFileTypes reads it. If any Add below threw,
        // the type would fail to initialize, and every later use of FileCategoryMap would throw
        // TypeInitializationException.
        RegisterFileTypes();
    }

    /// <summary>
    /// Adds file type association to the registry
    /// </summary>
    private static void RegisterFileTypes()
    {
        // Dictionary.Add rejects a key that is already present, so each DocumentExtension may
        // appear only once across all the groups below. To move an extension to another category,
        // change its existing line rather than adding a second one. Word-processing formats come
        // first and fill 57 entries under WORDS, ending with Yaml.
        _documentMap.Add(DocumentExtension.Doc, WORDS);
        _documentMap.Add(DocumentExtension.Chm, WORDS);
        _documentMap.Add(DocumentExtension.Docm, WORDS);
        _documentMap.Add(DocumentExtension.Docx, WORDS);
        _documentMap.Add(DocumentExtension.Dot, WORDS);
        _documentMap.Add(DocumentExtension.Dotm, WORDS);
        _documentMap.Add(DocumentExtension.Dotx, WORDS);
        _documentMap.Add(DocumentExtension.Rtf, WORDS);
        _documentMap.Add(DocumentExtension.Txt, WORDS);
        _documentMap.Add(DocumentExtension.Odt, WORDS);
        _documentMap.Add(DocumentExtension.Ott, WORDS);
        _documentMap.Add(DocumentExtension.Htm, WORDS);
        _documentMap.Add(DocumentExtension.Html, WORDS);
        _documentMap.Add(DocumentExtension.Mobi, WORDS);
        // The source-code and plain-text formats from here through Yaml also count as WORDS, so
        // GetFileTypes(WORDS) returns them together with Doc and Docx.
        _documentMap.Add(DocumentExtension.Cs, WORDS);
        _documentMap.Add(DocumentExtension.Vb, WORDS);
        _documentMap.Add(DocumentExtension.Asm, WORDS);
        _documentMap.Add(DocumentExtension.As, WORDS);
        _documentMap.Add(DocumentExtension.As3, WORDS);
        _documentMap.Add(DocumentExtension.Bat, WORDS);
        _documentMap.Add(DocumentExtension.C, WORDS);
        _documentMap.Add(DocumentExtension.Cc, WORDS);
        _documentMap.Add(DocumentExtension.Cmake, WORDS);
        _documentMap.Add(DocumentExtension.Cpp, WORDS);
        _documentMap.Add(DocumentExtension.Css, WORDS);
        _documentMap.Add(DocumentExtension.Cxx, WORDS);
        _documentMap.Add(DocumentExtension.Diff, WORDS);
        _documentMap.Add(DocumentExtension.Erb, WORDS);
        _documentMap.Add(DocumentExtension.Groovy, WORDS);
        _documentMap.Add(DocumentExtension.H, WORDS);
        _documentMap.Add(DocumentExtension.Haml, WORDS);
        _documentMap.Add(DocumentExtension.Hh, WORDS);
        _documentMap.Add(DocumentExtension.Java, WORDS);
        _documentMap.Add(DocumentExtension.Js, WORDS);
        _documentMap.Add(DocumentExtension.Json, WORDS);
        _documentMap.Add(DocumentExtension.Less, WORDS);
        _documentMap.Add(DocumentExtension.Log, WORDS);
        _documentMap.Add(DocumentExtension.M, WORDS);
        _documentMap.Add(DocumentExtension.Md, WORDS);
        _documentMap.Add(DocumentExtension.Make, WORDS);
        _documentMap.Add(DocumentExtension.Ml, WORDS);
        _documentMap.Add(DocumentExtension.Mm, WORDS);
        _documentMap.Add(DocumentExtension.Php, WORDS);
        _documentMap.Add(DocumentExtension.Pl, WORDS);
        _documentMap.Add(DocumentExtension.Properties, WORDS);
        _documentMap.Add(DocumentExtension.Py, WORDS);
        _documentMap.Add(DocumentExtension.Rb, WORDS);
        _documentMap.Add(DocumentExtension.Rst, WORDS);
        _documentMap.Add(DocumentExtension.Sass, WORDS);
        _documentMap.Add(DocumentExtension.Scala, WORDS);
        _documentMap.Add(DocumentExtension.Scm, WORDS);
        _documentMap.Add(DocumentExtension.Script, WORDS);
        _documentMap.Add(DocumentExtension.Sh, WORDS);
        _documentMap.Add(DocumentExtension.Sml, WORDS);
        _documentMap.Add(DocumentExtension.Sql, WORDS);
        _documentMap.Add(DocumentExtension.Vim, WORDS);
        _documentMap.Add(DocumentExtension.Yaml, WORDS);
        // Spreadsheet and tabular text formats, including Csv and Tsv, map to CELLS: 16 entries,
        // ending with Numbers.
        _documentMap.Add(DocumentExtension.Xls, CELLS);
        _documentMap.Add(DocumentExtension.Xlsx, CELLS);
        _documentMap.Add(DocumentExtension.Xlsm, CELLS);
        _documentMap.Add(DocumentExtension.Xlsb, CELLS);
        _documentMap.Add(DocumentExtension.Csv, CELLS);
        _documentMap.Add(DocumentExtension.Xls2003, CELLS);
        _documentMap.Add(DocumentExtension.Ods, CELLS);
        _documentMap.Add(DocumentExtension.Ots, CELLS);
        _documentMap.Add(DocumentExtension.Xltx, CELLS);
        _documentMap.Add(DocumentExtension.Xltm, CELLS);
        _documentMap.Add(DocumentExtension.Xlt, CELLS);
        _documentMap.Add(DocumentExtension.Tsv, CELLS);
        _documentMap.Add(DocumentExtension.Xlam, CELLS);
        _documentMap.Add(DocumentExtension.Fods, CELLS);
        _documentMap.Add(DocumentExtension.Sxc, CELLS);
        _documentMap.Add(DocumentExtension.Numbers, CELLS);
        // Twelve presentation formats map to SLIDES.
        _documentMap.Add(DocumentExtension.Ppt, SLIDES);
        _documentMap.Add(DocumentExtension.Pps, SLIDES);
        _documentMap.Add(DocumentExtension.Pptx, SLIDES);
        _documentMap.Add(DocumentExtension.Ppsx, SLIDES);
        _documentMap.Add(DocumentExtension.Odp, SLIDES);
        _documentMap.Add(DocumentExtension.Fodp, SLIDES);
        _documentMap.Add(DocumentExtension.Otp, SLIDES);
        _documentMap.Add(DocumentExtension.Pot, SLIDES);
        _documentMap.Add(DocumentExtension.Potx, SLIDES);
        _documentMap.Add(DocumentExtension.Potm, SLIDES);
        _documentMap.Add(DocumentExtension.Pptm, SLIDES);
        _documentMap.Add(DocumentExtension.Ppsm, SLIDES);
        // Six formats are grouped under PDF, among them Epub, Tex, Xml, Ps and Pcl, so a lookup of
        // DocumentExtension.Xml yields 2, not WORDS.
        _documentMap.Add(DocumentExtension.Pdf, PDF);
        _documentMap.Add(DocumentExtension.Epub, PDF);
        _documentMap.Add(DocumentExtension.Tex, PDF);
        _documentMap.Add(DocumentExtension.Xml, PDF);
        _documentMap.Add(DocumentExtension.Ps, PDF);
        _documentMap.Add(DocumentExtension.Pcl, PDF);
        // IMAGE is the largest group after WORDS, with 44 entries. It starts with Xps and Oxps and
        // also holds vector and metafile formats such as Svg, Emf and Eps.
        _documentMap.Add(DocumentExtension.Xps, IMAGE);
        _documentMap.Add(DocumentExtension.Oxps, IMAGE);
        _documentMap.Add(DocumentExtension.Tiff, IMAGE);
        _documentMap.Add(DocumentExtension.Tif, IMAGE);
        _documentMap.Add(DocumentExtension.Jpeg, IMAGE);
        _documentMap.Add(DocumentExtension.Jpg, IMAGE);
        _documentMap.Add(DocumentExtension.Png, IMAGE);
        _documentMap.Add(DocumentExtension.Apng, IMAGE);
        _documentMap.Add(DocumentExtension.Gif, IMAGE);
        _documentMap.Add(DocumentExtension.Tga, IMAGE);
        _documentMap.Add(DocumentExtension.Bmp, IMAGE);
        _documentMap.Add(DocumentExtension.Ico, IMAGE);
        _documentMap.Add(DocumentExtension.Ai, IMAGE);
        _documentMap.Add(DocumentExtension.Psd, IMAGE);
        _documentMap.Add(DocumentExtension.Psb, IMAGE);
        _documentMap.Add(DocumentExtension.Djvu, IMAGE);
        _documentMap.Add(DocumentExtension.Wmf, IMAGE);
        _documentMap.Add(DocumentExtension.Wmz, IMAGE);
        _documentMap.Add(DocumentExtension.Emf, IMAGE);
        _documentMap.Add(DocumentExtension.Emz, IMAGE);
        _documentMap.Add(DocumentExtension.Dcm, IMAGE);
        _documentMap.Add(DocumentExtension.Webp, IMAGE);
        _documentMap.Add(DocumentExtension.Dng, IMAGE);
        _documentMap.Add(DocumentExtension.Svg, IMAGE);
        _documentMap.Add(DocumentExtension.Svgz, IMAGE);
        _documentMap.Add(DocumentExtension.Jp2, IMAGE);
        _documentMap.Add(DocumentExtension.Odg, IMAGE);
        _documentMap.Add(DocumentExtension.Fodg, IMAGE);
        _documentMap.Add(DocumentExtension.J2c, IMAGE);
        _documentMap.Add(DocumentExtension.J2k, IMAGE);
        _documentMap.Add(DocumentExtension.Jpc, IMAGE);
        _documentMap.Add(DocumentExtension.Jpx, IMAGE);
        _documentMap.Add(DocumentExtension.Jpf, IMAGE);
        _documentMap.Add(DocumentExtension.Jpm, IMAGE);
        _documentMap.Add(DocumentExtension.Eps, IMAGE);
        _documentMap.Add(DocumentExtension.Cgm, IMAGE);
        _documentMap.Add(DocumentExtension.Cdr, IMAGE);
        _documentMap.Add(DocumentExtension.Cmx, IMAGE);
        _documentMap.Add(DocumentExtension.Dib, IMAGE);
        _documentMap.Add(DocumentExtension.Jls, IMAGE);
        _documentMap.Add(DocumentExtension.Otg, IMAGE);
        _documentMap.Add(DocumentExtension.Jfif, IMAGE);
        _documentMap.Add(DocumentExtension.Heic, IMAGE);
        _documentMap.Add(DocumentExtension.Avif, IMAGE);
        // Eleven EMAIL entries, including the contact formats Vcf and Vcard, plus Mht and Nsf, so
        // GetCategory(DocumentExtension.Nsf) returns 6.
        _documentMap.Add(DocumentExtension.Mbox, EMAIL);
        _documentMap.Add(DocumentExtension.Msg, EMAIL);
        _documentMap.Add(DocumentExtension.Eml, EMAIL);
        _documentMap.Add(DocumentExtension.Emlx, EMAIL);
        _documentMap.Add(DocumentExtension.Pst, EMAIL);
        _documentMap.Add(DocumentExtension.Ost, EMAIL);
        _documentMap.Add(DocumentExtension.Vcf, EMAIL);
        _documentMap.Add(DocumentExtension.Vcard, EMAIL);
        _documentMap.Add(DocumentExtension.Mht, EMAIL);
        _documentMap.Add(DocumentExtension.Nsf, EMAIL);
        _documentMap.Add(DocumentExtension.Olm, EMAIL);
        // Thirteen diagram formats map to DIAGRAM.
        _documentMap.Add(DocumentExtension.Vsd, DIAGRAM);
        _documentMap.Add(DocumentExtension.Vsdx, DIAGRAM);
        _documentMap.Add(DocumentExtension.Vss, DIAGRAM);
        _documentMap.Add(DocumentExtension.Vst, DIAGRAM);
        _documentMap.Add(DocumentExtension.Vsx, DIAGRAM);
        _documentMap.Add(DocumentExtension.Vtx, DIAGRAM);
        _documentMap.Add(DocumentExtension.Vdw, DIAGRAM);
        _documentMap.Add(DocumentExtension.Vdx, DIAGRAM);
        _documentMap.Add(DocumentExtension.Vssx, DIAGRAM);
        _documentMap.Add(DocumentExtension.Vstx, DIAGRAM);
        _documentMap.Add(DocumentExtension.Vsdm, DIAGRAM);
        _documentMap.Add(DocumentExtension.Vssm, DIAGRAM);
        _documentMap.Add(DocumentExtension.Vstm, DIAGRAM);
        // PROJECT has four entries. GetFileTypes(8) returns Mpt, Mpp, Mpx and Xer, in whatever
        // order the dictionary enumerates them.
        _documentMap.Add(DocumentExtension.Mpt, PROJECT);
        _documentMap.Add(DocumentExtension.Mpp, PROJECT);
        _documentMap.Add(DocumentExtension.Mpx, PROJECT);
        _documentMap.Add(DocumentExtension.Xer, PROJECT);
        // Fourteen CAD entries, including Obj, Hpg and Hpgl as well as the formats listed in
        // CadSourceLoader.CanLoad.
        _documentMap.Add(DocumentExtension.Dxf, CAD);
        _documentMap.Add(DocumentExtension.Dwt, CAD);
        _documentMap.Add(DocumentExtension.Dwg, CAD);
        _documentMap.Add(DocumentExtension.Dgn, CAD);
        _documentMap.Add(DocumentExtension.Dwf, CAD);
        _documentMap.Add(DocumentExtension.Stl, CAD);
        _documentMap.Add(DocumentExtension.Ifc, CAD);
        _documentMap.Add(DocumentExtension.Obj, CAD);
        _documentMap.Add(DocumentExtension.Plt, CAD);
        _documentMap.Add(DocumentExtension.Cf2, CAD);
        _documentMap.Add(DocumentExtension.Hpg, CAD);
        _documentMap.Add(DocumentExtension.Hpgl, CAD);
        _documentMap.Add(DocumentExtension.Igs, CAD);
        _documentMap.Add(DocumentExtension.Dwfx, CAD);
        // One is the only NOTE entry.
        _documentMap.Add(DocumentExtension.One, NOTE);
        // Sixteen archive formats map to ARCHIVE, from Zip through Lha.
        _documentMap.Add(DocumentExtension.Zip, ARCHIVE);
        _documentMap.Add(DocumentExtension.Tar, ARCHIVE);
        _documentMap.Add(DocumentExtension.Bz2, ARCHIVE);
        _documentMap.Add(DocumentExtension.Rar, ARCHIVE);
        _documentMap.Add(DocumentExtension.Gzip, ARCHIVE);
        _documentMap.Add(DocumentExtension.SevenZ, ARCHIVE);
        _documentMap.Add(DocumentExtension.Lz, ARCHIVE);
        _documentMap.Add(DocumentExtension.Cpio, ARCHIVE);
        _documentMap.Add(DocumentExtension.Xz, ARCHIVE);
        _documentMap.Add(DocumentExtension.Cab, ARCHIVE);
        _documentMap.Add(DocumentExtension.Z, ARCHIVE);
        _documentMap.Add(DocumentExtension.Lzma, ARCHIVE);
        _documentMap.Add(DocumentExtension.Zst, ARCHIVE);
        _documentMap.Add(DocumentExtension.Iso, ARCHIVE);
        _documentMap.Add(DocumentExtension.Uue, ARCHIVE);
        _documentMap.Add(DocumentExtension.Lha, ARCHIVE);
        // Fbx is the only THREED entry. 195 entries are registered in total, and none uses
        // Unknown, so GetFileTypes(Unknown) returns an empty array.
        _documentMap.Add(DocumentExtension.Fbx, THREED);
    }

    /// <summary>
    /// Resolves the string through FileTypeMap.GetFileType and then delegates to the
    /// DocumentExtension overload, so both overloads give the same answer once the string is
    /// mapped. Whatever GetFileType returns for an unrecognised string is looked up like any other
    /// key.
    /// </summary>
    public int GetCategory(string extension)
    {
        DocumentExtension type = FileTypeMap.GetFileType(extension);
        return GetCategory(type);
    }

    /// <summary>
    /// Searches in the category dictionary.
    /// </summary>
    /// <param name="type">
    /// The associated extension with a file type.
    /// Example: 'docx' returns 1, 
    /// </param>
    /// <returns>
    /// Returns an integer associated with a file type.
    /// The returned value specifies the family of the file.
    /// Example: 'docx' returns 1, 
    /// </returns>
    public int GetCategory(DocumentExtension type)
    {
        // Checks for the key first, so an unregistered extension yields Unknown instead of the
        // KeyNotFoundException the indexer would throw.
        if (_documentMap.ContainsKey(type) == false)
        {
            // -1 lies outside the 1–12 range of real categories, so callers can test for it
            // without a separate flag.
            return Unknown;
        }

        // Example: for DocumentExtension.Pptx the entry added above holds SLIDES, so 3 is
        // returned.
        return _documentMap[type];
    }

    /// <summary>
    /// Reverse lookup. It scans every entry, because the dictionary is keyed by extension, so the
    /// cost grows with the whole table rather than with the size of the category. Any int is
    /// accepted; a value with no entries, such as 0, 13 or Unknown, gives an empty array, never
    /// null.
    /// </summary>
    public DocumentExtension[] GetFileTypes(int documentType)
    {
        List<DocumentExtension> result = new List<DocumentExtension>();
        foreach (var pair in _documentMap)
        {
            // A plain int comparison; for documentType 11 this collects the 16 archive extensions.
            if (pair.Value == documentType)
            {
                result.Add(pair.Key);
            }
        }

        // A new array is returned on each call, so callers can modify it without touching the
        // shared map.
        return result.ToArray();
    }
}
