/*
 * Wraps a spreadsheet loaded through Aspose.Cells so that watermarks can be added, previewed,
 * encrypted and saved. The constructor records the format and encryption flags, loads the
 * workbook, and picks the save format from the loaded file format. It then wraps the worksheets,
 * which become the container for watermark work. Requests arrive through the options-typed
 * AddWatermark, which chooses an overload by options type. Each overload asks PageSelector for the
 * target worksheet indexes, applies the watermark to those worksheets and returns the size of the
 * selection as the count. Saving, encryption, preview and document info all act on the one
 * workbook held here, and Dispose releases it.
 */
using Aspose.Cells;
using GalnoRas.Watermark.Common;
using GalnoRas.Watermark.Exceptions;
using GalnoRas.Watermark.Internal;
using GalnoRas.Watermark.Options;
using GalnoRas.Watermark.Options.Spreadsheet;
using GalnoRas.Watermark.Watermarks;
using System;
using System.Linq;
using System.Collections.Generic;
using System.IO;
using System.Drawing;
using SaveFormat = Aspose.Cells.SaveFormat;
using LoadOptions = Aspose.Cells.LoadOptions;
using SaveOptions = GalnoRas.Watermark.Options.SaveOptions;

namespace GalnoRas.Watermark.Contents.Spreadsheet
{
    /// <summary>
    /// Represents spreadsheet content.
    /// </summary>
    public class SpreadsheetContent : Content, IDocumentProtector
    {
        /// <summary>
        /// Receives every watermark routed through the internal helpers below, each tagged with its
        /// WatermarkKind except the plain shape path.
        /// </summary>
        private readonly ContentContext<WatermarkKind> context;
        private readonly FileType fileType;
        private readonly bool isEncrypted;
        /// <summary>
        /// Holds an Aspose.Cells SaveFormat as an int, and both save paths cast it back, so output
        /// keeps the loaded format. An Xlt file, for example, is written as Excel97To2003.
        /// </summary>
        private readonly int cellsSaveFormat;
        private SpreadsheetWorksheetCollection worksheets;
        /// <summary>
        /// Set once by the constructor; every save, encryption, preview and Dispose call goes
        /// through this workbook.
        /// </summary>
        private Workbook workbook;

        /// <summary>
        /// Initializes a new instance of the <see cref="SpreadsheetContent"/> class.
        /// </summary>
        /// <param name="stream">The stream.</param>
        /// <param name="context">The content context.</param>
        /// <param name="fileFormatInfo">The file format information.</param>
        /// <param name="loadOptions">The load options.</param>
        /// <param name="settings">The settings.</param>
        internal SpreadsheetContent(
            StreamHolder stream,
            ContentContext<WatermarkKind> context,
            FileFormatInfo fileFormatInfo,
            SpreadsheetLoadOptions loadOptions,
            WatermarkerSettings settings)
            : base(stream, context, loadOptions, settings)
        {
            this.context = context;
            // Both format fields must be set before LoadWorkbook runs, because it reads
            // isEncrypted to decide whether to pass the password.
            this.fileType = SpreadsheetFormatHolder.FromFileFormat(fileFormatInfo.FileFormatType);
            this.isEncrypted = fileFormatInfo.IsEncrypted;
#pragma warning disable CS0618
            Workbook(LoadWorkbook(loadOptions));
#pragma warning restore CS0618
            // Needs the loaded workbook; an unsupported format throws here, so construction fails
            // before any worksheet wrapper exists.
            this.cellsSaveFormat = (int)CheckCellsSaveFormat(Workbook().FileFormat);
            SetWorksheets(new SpreadsheetWorksheetCollection(this, Workbook().Worksheets, context));
            // The container is registered last, once the wrapper collection over the workbook's
            // worksheets has been built.
            SetContainer(Worksheets);
        }

        /// <summary>
        /// Gets worksheets of this content.
        /// </summary>
        public SpreadsheetWorksheetCollection Worksheets => worksheets;

        private void SetWorksheets(SpreadsheetWorksheetCollection value)
        {
            worksheets = value;
        }

        internal Workbook Workbook() => workbook;
        private void Workbook(Workbook value)
        {
            workbook = value;
        }

        internal void AddWatermark(Watermark watermark, SpreadsheetShapeSettings shapeSettings, ISpreadsheetWatermarkEffects effects)
        {
            // Offset getters are built from the watermark, shape settings and effects, then
            // registered without an explicit WatermarkKind, unlike the helpers below.
            var offsetGetters = HyperlinkAccessor.GetDefault(watermark, shapeSettings, effects, this);
            context.AddWatermark(this, watermark, offsetGetters);
        }

        internal void AddWatermarkBackground(Watermark watermark, int width, int height)
        {
            // Width and height travel as a single DimensionPair in a one-item list under the
            // Background kind.
            var sheetSettingsList = new WatermarkItemList(new DimensionValidatorBase[] { new DimensionPair(width, height) });
            context.AddWatermark(this, watermark, sheetSettingsList, WatermarkKind.Background);
        }

        internal void AddWatermarkHeaderFooter(TextWatermark watermark, SpreadsheetShapeSettings shapeSettings)
        {
            // The shape settings object is the only item in the list registered under the
            // HeaderFooter kind.
            context.AddWatermark(this, watermark, new WatermarkItemList(new DimensionValidatorBase[] { shapeSettings }), WatermarkKind.HeaderFooter);
        }

        internal void IsLocked(Watermark watermark)
        {
            // No item list is passed; only the Locked kind is recorded for this watermark.
            context.AddWatermark(this, watermark, null, WatermarkKind.Locked);
        }

        /// <summary>
        /// Encrypts the content with the specified password.
        /// </summary>
        public void Encrypt(string password)
        {
            // Logs and throws before the password is checked, so this save format rejects
            // encryption even when the password is valid.
            if (cellsSaveFormat == 14)
            {
                var exception = new EncryptionIsNotSupportedException();
                GetSettings2().LogError(exception, StringLookup.Get(1145196554), Array.Empty<object>());
                throw exception;
            }
            
            ArgumentChecker.ArgumentNotEmpty(nameof(password), password);
            // The password is stored on the workbook settings, and both save paths write that same
            // workbook.
            Workbook().Settings.Password = password;
        }

        /// <summary>
        /// Remove encryption.
        /// </summary>
        public void Decrypt()
        {
            // Clearing the workbook password undoes Encrypt for any later save.
            Workbook().Settings.Password = null;
        }

        internal override void Save3(string outputFilePath)
        {
            // Delegates with default options; the output format still comes from cellsSaveFormat,
            // not from the options.
            Save2(outputFilePath, new SpreadsheetSaveOptions());
        }

        internal override void Save2(string outputFilePath, SaveOptions options)
        {
            // Writes in the format captured at load time, cast back from the stored int.
            Workbook().Save(outputFilePath, (SaveFormat)cellsSaveFormat);
        }

        internal override void Save5(Stream outputStream)
        {
            Save4(outputStream, new SpreadsheetSaveOptions());
        }
        internal override void Save4(Stream outputStream, SaveOptions options)
        {
            Workbook().Save(outputStream, (SaveFormat)cellsSaveFormat);
        }

        internal override IDocumentInfo GetDocumentInfo()
        {
            try
            {
                // Creates one PageInfo per worksheet, numbered from 1 and sized from that sheet's
                // page setup. Three sheets, for example, give pages 1, 2 and 3.
                var pages = new List<PageInfo>(Worksheets.Count);
                for (var i = 0; i < Worksheets.Count; i++)
                    pages.Add(new PageInfo(i + 1, Worksheets[i].PageSetup.Width, Worksheets[i].PageSetup.Height));

                return new DocumentInfo(fileType, isEncrypted, Worksheets.Count, GetSource().GetLength(), pages);
            }
            catch
            {
                // Any failure while reading page setups or the source length yields
                // DocumentInfo.Unknown instead of an exception.
                return DocumentInfo.Unknown;
            }
        }

        internal override FileType FileType => fileType;

        internal override void OnPrepare()
        {
            // The default watermark is registered twice: first as a locked shape, then under the
            // Locked kind once its alignment has been set.
            var shapeSettings = new SpreadsheetShapeSettings
            {
                IsLocked = true
            };
            var watermark = ContentWatermarkRegistry.CreateDefault();
            AddWatermark(watermark, shapeSettings, null);

            // These alignments are set after the first registration and before the Locked one.
            watermark.HorizontalAlignment = HorizontalAlignment.Center;
            watermark.VerticalAlignment = VerticalAlignment.Bottom;
            IsLocked(watermark);
        }

        protected override void Dispose(bool disposing)
        {
            // The workbook is released only on an explicit dispose; the base class is disposed in
            // either case.
            if (disposing)
            {
                Workbook().Dispose();
            }

            base.Dispose(disposing);
        }

        internal override AddWatermarkResult AddWatermark(Watermark watermark, WatermarkOptions options)
        {
            if (watermark is TextWatermark twatermark)
            {
                // A non-blank font folder replaces the Cells font sources before any overload
                // runs. FontConfigs is static, so the folder stays in effect for later work too.
                if (!string.IsNullOrWhiteSpace(twatermark.Font.FolderPath))
                    FontConfigs.SetFontSources(new FontSourceBase[]{new FolderFontSource(twatermark.Font.FolderPath, true)});
            }

            // Options are matched by runtime type in this order; any other type, including null,
            // falls through to AddWatermarkInternal.
            if (options is SpreadsheetBackgroundWatermarkOptions backgroundWatermarkOptions)
            {
                return AddWatermark(watermark, backgroundWatermarkOptions);
            }
            else if (options is SpreadsheetWatermarkShapeOptions shapeWatermarkOptions)
            {
                return AddWatermark(watermark, shapeWatermarkOptions);
            }
            else if (options is SpreadsheetWatermarkModernWordArtOptions wordArtWatermarkOptions)
            {
                return AddWatermark(watermark, wordArtWatermarkOptions);
            }
            else if (options is SpreadsheetWatermarkHeaderFooterOptions footerShapeWatermarkOptions)
            {
                return AddWatermark(watermark, footerShapeWatermarkOptions);
            }

            return AddWatermarkInternal(watermark);
        }

        internal override void Preview(PreviewOptions previewOptions)
        {
            // The renderer receives the current workbook, including any watermarks applied so far.
            new SpreadsheetImageRenderer(previewOptions, Workbook()).Obtain();
        }

        private AddWatermarkResult AddWatermark(Watermark watermark, SpreadsheetWatermarkHeaderFooterOptions options)
        {
            // A WorksheetIndex of -1 makes the first argument true. The returned indexes are
            // matched against each worksheet position, and the reported count is the size of that
            // list.
            var pagesList = PageSelector.GetMethodParams(options.WorksheetIndex == -1, watermark.PagesSetup, Worksheets.Count, options.WorksheetIndex);

            for (var i = 0; i < Worksheets.Count; i++)
            {
                var worksheet = Worksheets[i];
                if (pagesList.Contains(i))
                {
                    worksheet.ApplyWatermark(watermark);
                }
            }
            var numberAppliedWatermarks = pagesList.Count;

            var result = new AddWatermarkResult(numberAppliedWatermarks);
            return result;
        }

        private AddWatermarkResult AddWatermark(Watermark watermark, SpreadsheetWatermarkModernWordArtOptions options)
        {
            // This is rejected before any worksheet changes when the watermark is not a text
            // watermark or has no content.
            if (!(watermark is TextWatermark) || !watermark.HasContent())
            {
                throw new InvalidOperationException("ModenWordArt watermark effect can be used with text watermarks only");
            }

            // Only the lock flag, name and alternative text are copied from the options; other
            // shape settings keep their defaults.
            var shapeSettings = new SpreadsheetShapeSettings();
            shapeSettings.IsLocked = options.IsLocked;
            shapeSettings.Name = options.Name;
            shapeSettings.AlternativeText = options.AlternativeText;

            var pagesList = PageSelector.GetMethodParams(options.WorksheetIndex == -1, watermark.PagesSetup, Worksheets.Count, options.WorksheetIndex);

            for (var i = 0; i < Worksheets.Count; i++)
            {
                var worksheet = Worksheets[i];
                if (pagesList.Contains(i))
                {
                    // The cast holds because the check above admits text watermarks only.
                    worksheet.ApplyTextWatermark((TextWatermark)watermark, shapeSettings);
                }
            }
            var numberAppliedWatermarks = pagesList.Count;

            var result = new AddWatermarkResult(numberAppliedWatermarks);
            return result;
        }

        private AddWatermarkResult AddWatermark(Watermark watermark, SpreadsheetWatermarkShapeOptions options)
        {
            var shapeSettings = new SpreadsheetShapeSettings();
            shapeSettings.IsLocked = options.IsLocked;
            shapeSettings.Name = options.Name;
            shapeSettings.AlternativeText = options.AlternativeText;

            var pagesList = PageSelector.GetMethodParams(options.WorksheetIndex == -1, watermark.PagesSetup, Worksheets.Count, options.WorksheetIndex);

            for (var i = 0; i < Worksheets.Count; i++)
            {
                var worksheet = Worksheets[i];
                if (pagesList.Contains(i))
                {
                    // Effects come from the options here, while the word-art path passes none.
                    worksheet.ApplyWatermarkWithEffects(watermark, shapeSettings, options.Effects);
                }
            }
            var numberAppliedWatermarks = pagesList.Count;

            var result = new AddWatermarkResult(numberAppliedWatermarks);
            return result;
        }

        private AddWatermarkResult AddWatermark(Watermark watermark, SpreadsheetBackgroundWatermarkOptions options)
        {
            // Starts from the parameterless result and sets the count afterwards, reaching the
            // same value as the other overloads.
            var result = new AddWatermarkResult();
            var pagesList = PageSelector.GetMethodParams(options.WorksheetIndex == -1, watermark.PagesSetup, Worksheets.Count, options.WorksheetIndex);

            for (var i = 0; i < Worksheets.Count; i++)
            {
                var worksheet = Worksheets[i];
                if (pagesList.Contains(i))
                {
                    // Every selected worksheet gets the same background size taken from the
                    // options.
                    worksheet.ApplyWatermarkAt(watermark, options.BackgroundWidth, options.BackgroundHeight);
                }
            }
            result.NumberAppliedWatermarks = pagesList.Count;

            return result;
        }

#pragma warning disable CS0618
        /// <summary>
        /// Maps the detected Cells file format to the save format used by every later save.
        /// Excel97To2003 and Xlt both map to Excel97To2003, and any other format is logged and
        /// rejected.
        /// </summary>
        private SaveFormat CheckCellsSaveFormat(FileFormatType fileFormat)
        {
            switch (fileFormat)
            {
                case FileFormatType.Xlsx:
                    return SaveFormat.Xlsx;

                case FileFormatType.Xlsm:
                    return SaveFormat.Xlsm;

                case FileFormatType.Xltx:
                    return SaveFormat.Xltx;

                case FileFormatType.Xltm:
                    return SaveFormat.Xltm;

                case FileFormatType.Xlam:
                    return SaveFormat.Xlam;

                case FileFormatType.Xlsb:
                    return SaveFormat.Xlsb;

                case FileFormatType.Excel97To2003:
                case FileFormatType.Xlt:
                    return SaveFormat.Excel97To2003;

                case FileFormatType.Ods:
                    return SaveFormat.Ods;

                default:
                    var exception = new UnsupportedFileTypeException();
                    GetSettings2().LogError(exception, StringLookup.Get(1145198375), new object[] { fileFormat });
                    throw exception;
            }
        }

        private Workbook LoadWorkbook(SpreadsheetLoadOptions loadOptions)
        {
            var cellsLoadOptions = new LoadOptions();

            // For files that were not detected as encrypted, any password in the load options is
            // ignored.
            if (isEncrypted) cellsLoadOptions.Password = loadOptions.Password;

            // The workbook is read from the source stream held by the base class.
            return CellsAssemblyHolder.LoadFromStream(GetSource().GetStream(), cellsLoadOptions, GetSettings());
        }
#pragma warning restore CS0618
    }
}
