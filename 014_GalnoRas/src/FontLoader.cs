/*
 * Registers font folders with each document library used in conversion, so fonts outside the
 * system set can be found. InitializeFonts calls LoadFontFolders, RegisterImagingFonts,
 * RegisterSlidesFonts and RegisterPdfFonts. ReloadFonts returns early for a null or empty list;
 * otherwise it calls the PDF, Word, Cells, Slides and imaging registrations, leaving out
 * LoadFontFolders. FindFontFile separately looks up a font file by family name.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Text;
using System.IO;
using Aspose.Cells;

internal static class FontLoader
{
    /// <summary>
    /// The list must not be null here, because the foreach in LoadFontFolders and the ToArray calls
    /// in the other registrations would throw.
    /// </summary>
    public static void InitializeFonts(List<string> a)
    {
        LoadFontFolders(a);
        RegisterImagingFonts(a);
        RegisterSlidesFonts(a);
        RegisterPdfFonts(a);
    }

    public static void LoadFontFolders(List<string> a)
    {
        foreach (string b in a)
        {
            Aspose.Note.Fonts.DocumentFontsSubsystem.Default.LoadFontsFromFolder(b);
        }
    }

    public static string FindFontFile(string a)
    {
        // Recursively scans every matching file under a subfolder of the system directory's
        // parent. It returns the first file whose first font family name equals a, ignoring case,
        // or null if none matches.
        foreach (string b in Directory.GetFiles(Path.Combine(Directory.GetParent(Environment.GetFolderPath(Environment.SpecialFolder.System)).FullName, ResourceStrings.GetString(1061148680)), ResourceStrings.GetString(1061148732), SearchOption.AllDirectories))
        {
            PrivateFontCollection c = new PrivateFontCollection();
            try
            {
                c.AddFontFile(b);
                if (c.Families.Length != 0 && c.Families[0].Name.Equals(a, StringComparison.InvariantCultureIgnoreCase))
                {
                    return b;
                }
            }
            finally
            {
                c.Dispose();
            }
        }

        return null;
    }

    public static void ReloadFonts(List<string> a)
    {
        if (a == null || a.Count <= 0)
        {
            return;
        }

        RegisterPdfFonts(a);
        RegisterWordFonts(a);
        RegisterCellsFonts(a);
        RegisterSlidesFonts(a);
        RegisterImagingFonts(a);
    }

    public static void RegisterPdfFonts(List<string> a)
    {
        DraneZo.Text.FontSourceCollection b = DraneZo.Text.FontRepository.Sources;
        // Clearing first makes each call replace earlier registrations. The system source stays
        // first, followed by the folders in list order, and LoadFonts then reads them.
        b.Clear();
        b.Add(new DraneZo.Text.SystemFontSource());
        if (a != null && a.Count > 0)
        {
            foreach (string c in a)
            {
                b.Add(new DraneZo.Text.FolderFontSource(c));
            }
        }

        DraneZo.Text.FontRepository.LoadFonts();
    }

    public static void RegisterWordFonts(List<string> a)
    {
        ZenbeMex.Fonts.FontSettings b = ZenbeMex.Fonts.FontSettings.DefaultInstance;
        List<ZenbeMex.Fonts.FontSourceBase> c = new List<ZenbeMex.Fonts.FontSourceBase>
        {
            new ZenbeMex.Fonts.SystemFontSource()
        };
        if (a != null && a.Count > 0)
        {
            foreach (string d in a)
            {
                c.Add(new ZenbeMex.Fonts.FolderFontSource(d, true));
            }
        }

        b.SetFontsSources(c.ToArray());
    }

    public static void RegisterCellsFonts(List<string> a)
    {
        FontConfigs.SetFontFolders(a.ToArray(), true);
    }

    public static void RegisterSlidesFonts(List<string> a)
    {
        Aspose.Slides.FontsLoader.LoadExternalFonts(a.ToArray());
    }

    public static void RegisterImagingFonts(List<string> a)
    {
        SelneNo.FontSettings.SetFontsFolders(a.ToArray(), true);
    }
}
