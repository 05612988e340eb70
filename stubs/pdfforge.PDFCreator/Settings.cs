// Stand-in for the PDFCreator settings library (not served): the settings and profile classes its
// callers use. Every settings class is stored to and read from a pdfforge.DataStorage.Data by its
// public properties ("Section\Property"; lists as "List\numClasses" and "List\<index>\...").
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Reflection;
using pdfforge.DataStorage;
using pdfforge.DataStorage.Storage;
using pdfforge.PDFCreator.Conversion.Settings.Enums;

namespace pdfforge.PDFCreator.Conversion.Settings.Enums
{
    /// <summary>Output formats; INI files give them by number (0 Pdf ... 7 Txt).</summary>
    public enum OutputFormat
    {
        Pdf = 0,
        PdfA1B = 1,
        PdfA2B = 2,
        PdfX = 3,
        Jpeg = 4,
        Png = 5,
        Tif = 6,
        Txt = 7
    }
}

namespace pdfforge.PDFCreator.Conversion.Settings
{
    public abstract class SettingsBase
    {
        public void StoreValues(Data data, string path)
        {
            foreach (PropertyInfo p in GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                if (p.GetIndexParameters().Length > 0 || !p.CanRead)
                    continue;
                object value = p.GetValue(this);
                string key = path + p.Name;
                if (value is SettingsBase)
                    ((SettingsBase)value).StoreValues(data, key + "\\");
                else if (value is IList && p.PropertyType.IsGenericType)
                {
                    var list = (IList)value;
                    data.SetValue(key + "\\numClasses", list.Count.ToString(CultureInfo.InvariantCulture));
                    for (int i = 0; i < list.Count; i++)
                        ((SettingsBase)list[i]).StoreValues(data, key + "\\" + i + "\\");
                }
                else if (p.CanWrite && IsSimple(p.PropertyType))
                    data.SetValue(key, ToText(value));
            }
        }

        public void ReadValues(Data data, string path)
        {
            foreach (PropertyInfo p in GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                if (p.GetIndexParameters().Length > 0 || !p.CanRead)
                    continue;
                string key = path + p.Name;
                object current = p.GetValue(this);
                if (current is SettingsBase)
                    ((SettingsBase)current).ReadValues(data, key + "\\");
                else if (current is IList && p.PropertyType.IsGenericType)
                {
                    var list = (IList)current;
                    int count;
                    if (!int.TryParse(data.GetValue(key + "\\numClasses"), out count))
                        continue;
                    list.Clear();
                    Type itemType = p.PropertyType.GetGenericArguments()[0];
                    for (int i = 0; i < count; i++)
                    {
                        var item = (SettingsBase)Activator.CreateInstance(itemType);
                        item.ReadValues(data, key + "\\" + i + "\\");
                        list.Add(item);
                    }
                }
                else if (p.CanWrite && IsSimple(p.PropertyType))
                {
                    string text = data.GetValue(key);
                    if (text != null)
                    {
                        try { p.SetValue(this, FromText(text, p.PropertyType)); }
                        catch (FormatException) { }
                        catch (ArgumentException) { }
                    }
                }
            }
        }

        /// <summary>A deep copy made by storing and reading back all values.</summary>
        protected T CopyAs<T>() where T : SettingsBase, new()
        {
            var data = Data.CreateDataStorage();
            StoreValues(data, "");
            var copy = new T();
            copy.ReadValues(data, "");
            return copy;
        }

        private static bool IsSimple(Type t)
        {
            return t == typeof(string) || t.IsPrimitive || t.IsEnum || t == typeof(Color);
        }

        private static string ToText(object value)
        {
            if (value is Color)
            {
                var c = (Color)value;
                return "#" + c.R.ToString("X2") + c.G.ToString("X2") + c.B.ToString("X2");
            }
            return Convert.ToString(value, CultureInfo.InvariantCulture) ?? "";
        }

        private static object FromText(string text, Type t)
        {
            if (t == typeof(string)) return text;
            if (t.IsEnum) return Enum.Parse(t, text, true);
            if (t == typeof(Color)) return ColorTranslator.FromHtml(text);
            return Convert.ChangeType(text, t, CultureInfo.InvariantCulture);
        }
    }

    public class PdfCreatorSettings : SettingsBase
    {
        public PdfCreatorSettings()
        {
            ApplicationSettings = new ApplicationSettings();
            CreatorAppSettings = new CreatorAppSettings();
            ConversionProfiles = new ObservableCollection<ConversionProfile>();
            DefaultViewers = new ObservableCollection<DefaultViewer>();
        }

        public ApplicationSettings ApplicationSettings { get; set; }
        public CreatorAppSettings CreatorAppSettings { get; set; }
        public ObservableCollection<ConversionProfile> ConversionProfiles { get; set; }
        public ObservableCollection<DefaultViewer> DefaultViewers { get; set; }

        public void LoadData(IStorage storage)
        {
            var data = Data.CreateDataStorage();
            storage.ReadData(data);
            ReadValues(data, "");
        }

        public void SaveData(IStorage storage)
        {
            var data = Data.CreateDataStorage();
            StoreValues(data, "");
            storage.WriteData(data);
        }

        public PdfCreatorSettings Copy()
        {
            return CopyAs<PdfCreatorSettings>();
        }

        public ConversionProfile GetProfileByGuid(string guid)
        {
            return ConversionProfiles.FirstOrDefault(p => p.Guid == guid);
        }

        /// <summary>The formats a viewer can be set for.</summary>
        public static IEnumerable<OutputFormat> GetDefaultViewerFormats()
        {
            return new[] { OutputFormat.Pdf, OutputFormat.Jpeg, OutputFormat.Png, OutputFormat.Tif, OutputFormat.Txt };
        }
    }

    public class ApplicationSettings : SettingsBase
    {
        public ApplicationSettings()
        {
            Language = "";
            PrinterMappings = new ObservableCollection<PrinterMapping>();
            TitleReplacement = new ObservableCollection<TitleReplacement>();
            Accounts = new Accounts();
        }

        public string Language { get; set; }
        public int SettingsVersion { get; set; }
        public ObservableCollection<PrinterMapping> PrinterMappings { get; set; }
        public ObservableCollection<TitleReplacement> TitleReplacement { get; set; }
        public Accounts Accounts { get; set; }
    }

    /// <summary>Accounts of upload actions; the stand-in has no such actions.</summary>
    public class Accounts : SettingsBase
    {
    }

    public class CreatorAppSettings : SettingsBase
    {
        /// <summary>The settings version this library writes.</summary>
        public const int ApplicationSettingsVersion = 1;

        public CreatorAppSettings()
        {
            PrimaryPrinter = "";
        }

        public string PrimaryPrinter { get; set; }
    }

    public class PrinterMapping : SettingsBase
    {
        public PrinterMapping() : this("", "") { }

        public PrinterMapping(string printerName, string profileGuid)
        {
            PrinterName = printerName;
            ProfileGuid = profileGuid;
        }

        public string PrinterName { get; set; }
        public string ProfileGuid { get; set; }
    }

    public class TitleReplacement : SettingsBase
    {
        public TitleReplacement()
        {
            Search = "";
            Replace = "";
        }

        public string Search { get; set; }
        public string Replace { get; set; }

        public bool IsValid()
        {
            return !string.IsNullOrEmpty(Search);
        }
    }

    public class DefaultViewer : SettingsBase
    {
        public DefaultViewer()
        {
            Parameters = "";
            Path = "";
        }

        public bool IsActive { get; set; }
        public OutputFormat OutputFormat { get; set; }
        public string Parameters { get; set; }
        public string Path { get; set; }
    }

    public class ConversionProfile : SettingsBase
    {
        public ConversionProfile()
        {
            Name = "";
            Guid = System.Guid.NewGuid().ToString();
            Properties = new ProfileProperties();
            Stamping = new Stamping();
            PdfSettings = new PdfSettings();
            CoverPage = new CoverPage();
            AttachmentPage = new AttachmentPage();
            Scripting = new Scripting();
            Printing = new Printing();
            AuthorTemplate = "<PrintJobAuthor>";
            TitleTemplate = "<PrintJobName>";
            SubjectTemplate = "";
            KeywordTemplate = "";
        }

        public string Name { get; set; }
        public string Guid { get; set; }
        public ProfileProperties Properties { get; set; }
        public OutputFormat OutputFormat { get; set; }
        public string AuthorTemplate { get; set; }
        public string TitleTemplate { get; set; }
        public string SubjectTemplate { get; set; }
        public string KeywordTemplate { get; set; }
        public bool OpenViewer { get; set; }
        public bool OpenWithPdfArchitect { get; set; }
        public bool ShowAllNotifications { get; set; }
        public bool ShowProgress { get; set; }
        public bool ShowQuickActions { get; set; }
        public Stamping Stamping { get; set; }
        public PdfSettings PdfSettings { get; set; }
        public CoverPage CoverPage { get; set; }
        public AttachmentPage AttachmentPage { get; set; }
        public Scripting Scripting { get; set; }
        public Printing Printing { get; set; }

        public ConversionProfile Copy()
        {
            return CopyAs<ConversionProfile>();
        }
    }

    public class ProfileProperties : SettingsBase
    {
        public ProfileProperties()
        {
            Deletable = true;
            Renamable = true;
        }

        public bool Deletable { get; set; }
        public bool Renamable { get; set; }
        public bool IsShared { get; set; }
    }

    /// <summary>A text stamped on every page during the conversion.</summary>
    public class Stamping : SettingsBase
    {
        public Stamping()
        {
            StampText = "";
            FontName = "DejaVu Sans";
            PostScriptFontName = "DejaVuSans";
            FontSize = 48;
            Color = Color.FromArgb(0xE4, 0xE4, 0xE4);
        }

        public bool Enabled { get; set; }
        public string StampText { get; set; }
        public string FontName { get; set; }
        public string PostScriptFontName { get; set; }
        public float FontSize { get; set; }
        public Color Color { get; set; }

        public Stamping Copy()
        {
            return CopyAs<Stamping>();
        }
    }

    public class PdfSettings : SettingsBase
    {
        public PdfSettings()
        {
            Security = new Security();
            Signature = new Signature();
        }

        public Security Security { get; set; }
        public Signature Signature { get; set; }
    }

    /// <summary>Encryption of the PDF output.</summary>
    public class Security : SettingsBase
    {
        public Security()
        {
            OwnerPassword = "";
            UserPassword = "";
        }

        public bool Enabled { get; set; }
        public bool RequireUserPassword { get; set; }
        public string OwnerPassword { get; set; }
        public string UserPassword { get; set; }
    }

    /// <summary>Signing of the PDF output; the stand-in does not sign.</summary>
    public class Signature : SettingsBase
    {
        public Signature()
        {
            SignaturePassword = "";
        }

        public string SignaturePassword { get; set; }
    }

    /// <summary>A PDF whose pages are put before the converted pages.</summary>
    public class CoverPage : SettingsBase
    {
        public CoverPage()
        {
            File = "";
        }

        public bool Enabled { get; set; }
        public string File { get; set; }
    }

    /// <summary>A PDF whose pages are put after the converted pages.</summary>
    public class AttachmentPage : SettingsBase
    {
        public AttachmentPage()
        {
            File = "";
        }

        public bool Enabled { get; set; }
        public string File { get; set; }
    }

    /// <summary>A program run after the conversion with the output files.</summary>
    public class Scripting : SettingsBase
    {
        public Scripting()
        {
            ScriptFile = "";
            ParameterString = "";
            WaitForScript = true;
        }

        public bool Enabled { get; set; }
        public string ScriptFile { get; set; }
        public string ParameterString { get; set; }
        public bool WaitForScript { get; set; }
    }

    /// <summary>Printing of the output after the conversion.</summary>
    public class Printing : SettingsBase
    {
        public Printing()
        {
            PrinterName = "";
        }

        public bool Enabled { get; set; }
        public string PrinterName { get; set; }
    }
}
