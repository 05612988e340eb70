/*
 * Options, context and strategy types for exporting documents to Markdown. Image export strategies
 * decide where image bytes go: a writable file in a folder, or no stream at all for inline Base64.
 * URI export strategies may rename a resource and change its URI through an optional handler. Load
 * options map file formats to their extensions in both directions. License setup loads license
 * data from an embedded resource, an environment variable or a file, in that order.
 */
using System;
using System.Collections.Generic;

namespace GalnoRas.Markdown
{
	/// <summary>
	/// Describes one image to a saving handler, which may set an output file name, an output stream
	/// or a replacement image; the internal constructor means only this assembly creates instances.
	/// </summary>
	public class CustomImageSavingArgs
	{
		private readonly string _imageFileName;
		private readonly string _shapeType;
		private readonly string _outputDirectory;
		/// <summary>
		/// Stays null until SetOutputImageFileName is called, so a null here means the handler
		/// chose no new name.
		/// </summary>
		private string _imageFileNameOutput;
		private global::System.IO.Stream _outputStream;
		private global::System.IO.Stream _replacementImage;
		internal CustomImageSavingArgs(string imageFileName, string shapeType, string outputDirectory)
		{
			_imageFileName = imageFileName;
			_shapeType = shapeType;
			_outputDirectory = outputDirectory;
		}
		public string ImageFileName => _imageFileName;
		public string ShapeType => _shapeType;
		public string OutputDirectory => _outputDirectory;
		public string ImageFileNameOutput => _imageFileNameOutput;
		private void SetOutImageFileName(string outFileName)
		{
			_imageFileNameOutput = outFileName;
		}
		public global::System.IO.Stream OutputStream => _outputStream;
		private void SetOutputStreamValue(global::System.IO.Stream outputStream)
		{
			_outputStream = outputStream;
		}
		public global::System.IO.Stream ReplacementImageStream => _replacementImage;
		private void SetReplacementImageStream(global::System.IO.Stream imageStream)
		{
			_replacementImage = imageStream;
		}
		/// <summary>
		/// Unlike the two stream setters below, this accepts null without a guard.
		/// </summary>
		public void SetOutputImageFileName(string fileName)
		{
			SetOutImageFileName(fileName);
		}
		public void SetOutputStream(global::System.IO.Stream stream)
		{
			Guard.ArgumentNotNull(stream, "stream");
			SetOutputStreamValue(stream);
		}
		public void SetReplacementImage(global::System.IO.Stream imageStream)
		{
			Guard.ArgumentNotNull(imageStream, "imageStream");
			SetReplacementImageStream(imageStream);
		}
	}
}
namespace GalnoRas.Markdown
{
	/// <summary>
	/// The images folder must not be null, but the handler may be null; it is kept in an internal
	/// field for use inside the assembly.
	/// </summary>
	public class CustomImagesStrategy : IImageExportStrategy
	{
		internal readonly IImageSavingHandler savingHandler;
		private readonly string _imagesFolder;
		private string _imagesRelativePath;
		public CustomImagesStrategy(string imagesFolder, IImageSavingHandler handler)
		{
			Guard.ArgumentNotNull(imagesFolder, "imagesFolder");
			_imagesFolder = imagesFolder;
			savingHandler = handler;
		}
		public string ImagesFolder => _imagesFolder;
		public string ImagesRelativePath
		{
			get => _imagesRelativePath;
			set => _imagesRelativePath = value;
		}
		/// <summary>
		/// Creates the folder on demand, then opens the file named by the context inside it; the
		/// caller owns the returned stream and must dispose it.
		/// </summary>
		public global::System.IO.Stream GetImageStream(ImageExportContext context)
		{
			if (!global::System.IO.Directory.Exists(ImagesFolder))
				global::System.IO.Directory.CreateDirectory(ImagesFolder);
			return global::System.IO.File.OpenWrite(global::System.IO.Path.Combine(ImagesFolder, context.ImageFileName));
		}
	}
}
namespace GalnoRas.Markdown
{
	public class CustomUriExportStrategy : IUriExportStrategy
	{
		internal readonly IUriSavingHandler uriSavingHandler;
		public CustomUriExportStrategy(IUriSavingHandler handler)
		{
			uriSavingHandler = handler;
		}
		/// <summary>
		/// With no handler the context is left untouched. Otherwise the resolved substring is
		/// removed from the file name, and the name and URI are passed to the handler. The
		/// handler's name is written back if it is non-null, else the stripped name is written
		/// back. The URI is replaced only when the handler supplies a non-empty one. Example: a
		/// handler that sets nothing leaves the URI as it was, but the context still receives the
		/// stripped file name.
		/// </summary>
		public void UpdateResourceUri(UriExportContext context)
		{
			if (uriSavingHandler == null)
				return;
			var fileName = context.ResourceFileName.Replace(StringResolver.Resolve(732676022), string.Empty);
			var args = new UriSavingArgs(fileName, context.ResourceFileUri);
			uriSavingHandler.Handle(args);
			context.SetResourceFileName(args.ResourceFileNameOutput ?? fileName);
			if (!string.IsNullOrEmpty(args.ResourceFileUriOutput))
				context.SetResourceFileUri(args.ResourceFileUriOutput);
		}
	}
}
namespace GalnoRas.Markdown
{
	/// <summary>
	/// Leaves every resource name and URI exactly as the context already holds them.
	/// </summary>
	public class DefaultUriExportStrategy : IUriExportStrategy
	{
		public DefaultUriExportStrategy()
		{
		}
		public void UpdateResourceUri(UriExportContext context)
		{
		}
	}
}
namespace GalnoRas.Markdown
{
	/// <summary>
	/// Immutable summary of a loaded document; a null title or author becomes an empty string, so
	/// readers need no null checks.
	/// </summary>
	public class DocumentInfo
	{
		private readonly FileFormat _fileFormat;
		private readonly int _pageCount;
		private readonly string _title;
		private readonly string _author;
		private readonly bool _isEncrypted;
		internal DocumentInfo(FileFormat fileFormat, int pageCount, string title, string author, bool isEncrypted)
		{
			_fileFormat = fileFormat;
			_pageCount = pageCount;
			_title = title ?? string.Empty;
			_author = author ?? string.Empty;
			_isEncrypted = isEncrypted;
		}
		public FileFormat FileFormat => _fileFormat;
		public int PageCount => _pageCount;
		public string Title => _title;
		public string Author => _author;
		public bool IsEncrypted => _isEncrypted;
	}
}
namespace GalnoRas.Markdown
{
	/// <summary>
	/// Gives no stream and an empty folder, so this strategy writes nothing to disk.
	/// </summary>
	public class ExportImagesAsBase64Strategy : IImageExportStrategy
	{
		public ExportImagesAsBase64Strategy()
		{
		}
		public string ImagesFolder => string.Empty;
		public global::System.IO.Stream GetImageStream(ImageExportContext context)
		{
			return null;
		}
	}
}
namespace GalnoRas.Markdown
{
	/// <summary>
	/// Same file-writing behaviour as CustomImagesStrategy, but with no handler, and a null folder
	/// raises ArgumentNullException directly.
	/// </summary>
	public class ExportImagesToFileSystemStrategy : IImageExportStrategy
	{
		private readonly string _imagesFolder;
		private string _imagesRelativePath;
		public ExportImagesToFileSystemStrategy(string imagesFolder)
		{
			if (imagesFolder == null)
				throw new global::System.ArgumentNullException(nameof(imagesFolder));
			_imagesFolder = imagesFolder;
		}
		public string ImagesFolder => _imagesFolder;
		public string ImagesRelativePath
		{
			get => _imagesRelativePath;
			set => _imagesRelativePath = value;
		}
		public global::System.IO.Stream GetImageStream(ImageExportContext context)
		{
			if (!global::System.IO.Directory.Exists(ImagesFolder))
				global::System.IO.Directory.CreateDirectory(ImagesFolder);
			return global::System.IO.File.OpenWrite(global::System.IO.Path.Combine(ImagesFolder, context.ImageFileName));
		}
	}
}
namespace GalnoRas.Markdown
{
	/// <summary>
	/// The parameterless constructor leaves Format at the enum's default value.
	/// </summary>
	public class ExportOptions
	{
		private FileFormat _format;
		public ExportOptions()
		{
		}
		public ExportOptions(FileFormat format)
		{
			Format = format;
		}
		public FileFormat Format
		{
			get => _format;
			set => _format = value;
		}
	}
}
namespace GalnoRas.Markdown
{
	public class ImageExportContext
	{
		private string _imageFileName;
		internal ImageExportContext(string imageFileName)
		{
			SetImageFileName(imageFileName);
		}
		public string ImageFileName => _imageFileName;
		/// <summary>
		/// Internal so the library can rename the image after construction while callers see a
		/// read-only name.
		/// </summary>
		internal void SetImageFileName(string imageFileName)
		{
			_imageFileName = imageFileName;
		}
	}
}
namespace GalnoRas.Markdown
{
	public partial class License
	{
		public License()
		{
		}
		/// <summary>
		/// Routes through the static Set, so instance and static callers share one loading path.
		/// </summary>
		public void SetLicense(global::System.IO.Stream licenseStream)
		{
			Set(licenseStream);
		}
		public void SetLicense(string licensePath)
		{
			if (licensePath == null)
				throw new global::System.ArgumentNullException(nameof(licensePath));
			if (licensePath.Length == 0)
				throw new global::System.ArgumentException("String cannot be empty", nameof(licensePath));
			var fileName = global::System.IO.Path.GetFileName(licensePath);
			// GetCallingAssembly yields the assembly of the method that called SetLicense, so the
			// resource is searched in the caller's assembly, not this one.
			var asm = global::System.Reflection.Assembly.GetCallingAssembly();
			var resourceName = $"{asm.GetName().Name}.{fileName}";
			var loaded = false;
			using (var stream = asm.GetManifestResourceStream(resourceName))
			{
				if (stream != null)
				{
					loaded = true;
					using (var reader = new global::System.IO.StreamReader(stream))
					{
						reader.ReadToEnd();
						SetLicense(reader.BaseStream);
					}
				}
			}
			if (!loaded)
			{
				// The variable is used only when it is set, the file at licensePath does not
				// exist, and its value starts with "<". In every other case the code falls through
				// to File.OpenRead, which throws if the file is missing.
				var env = global::System.Environment.GetEnvironmentVariable("GalnoRasMarkdownLicense");
				if (!string.IsNullOrEmpty(env) && !global::System.IO.File.Exists(licensePath))
				{
					if (env.StartsWith("<") || env.StartsWith("<?xml"))
					{
						using (var fileStream = DataUriDecoder.CreateStream(env))
							SetLicense(fileStream);
						return;
					}
				}
				using (var fileStream = global::System.IO.File.OpenRead(licensePath))
					SetLicense(fileStream);
			}
		}
		public static void Set(string licensePath)
		{
			// The calling assembly is captured here, so it names the caller of Set rather than
			// this class.
			SetLicenseFromPath(licensePath, global::System.Reflection.Assembly.GetCallingAssembly());
		}
		public static void Set(global::System.IO.Stream licenseStream)
		{
			SetLicenseFromStream(licenseStream);
		}
	}
}
namespace GalnoRas.Markdown
{
	public class LoadOptions
	{
		/// <summary>
		/// One extension per format, used both to pick a default resources folder and for reverse
		/// lookup by extension.
		/// </summary>
		private static readonly Dictionary<FileFormat, string> ExtensionMap = new Dictionary<FileFormat, string>
		{
			{ FileFormat.Doc, ".doc" },
			{ FileFormat.Docx, ".docx" },
			{ FileFormat.Docm, ".docm" },
			{ FileFormat.Dot, ".dot" },
			{ FileFormat.Dotx, ".dotx" },
			{ FileFormat.Dotm, ".dotm" },
			{ FileFormat.Rtf, ".rtf" },
			{ FileFormat.Odt, ".odt" },
			{ FileFormat.Ott, ".ott" },
			{ FileFormat.Xlsx, ".xlsx" },
			{ FileFormat.Xls, ".xls" },
			{ FileFormat.Xlsb, ".xlsb" },
			{ FileFormat.Xlsm, ".xlsm" },
			{ FileFormat.Csv, ".csv" },
			{ FileFormat.Tsv, ".tsv" },
			{ FileFormat.Ods, ".ods" },
			{ FileFormat.Ots, ".ots" },
			{ FileFormat.Pdf, ".pdf" },
			{ FileFormat.Epub, ".epub" },
			{ FileFormat.Mobi, ".mobi" },
			{ FileFormat.Txt, ".txt" },
			{ FileFormat.Md, ".md" },
			{ FileFormat.Chm, ".chm" }
		};
		private string _password;
		private FileFormat _fileFormat;
		/// <summary>
		/// Both resource settings start as empty strings rather than null.
		/// </summary>
		private string _resourcesFolder = string.Empty;
		private string _resourcesFolderUri = string.Empty;
		public LoadOptions()
		{
		}
		/// <summary>
		/// Stores the format and, for a mapped format, sets the resources folder to its extension;
		/// for example, FileFormat.Docx gives ".docx". Unknown or unmapped formats leave the folder
		/// empty.
		/// </summary>
		public LoadOptions(FileFormat fileFormat)
		{
			SetFileFormat(fileFormat);
			if (fileFormat != FileFormat.Unknown && ExtensionMap.TryGetValue(fileFormat, out var ext))
			{
				SetResourcesFolder(ext);
			}
		}
		public string Password
		{
			get => _password;
			set => _password = value;
		}
		public FileFormat FileFormat => _fileFormat;
		private void SetFileFormat(FileFormat fileFormat)
		{
			_fileFormat = fileFormat;
		}
		internal string GetResourcesFolder()
		{
			return _resourcesFolder;
		}
		internal void SetResourcesFolder(string resourcesFolder)
		{
			_resourcesFolder = resourcesFolder;
		}
		internal string GetResourcesFolderUri()
		{
			return _resourcesFolderUri;
		}
		internal void SetResourcesFolderUri(string resourcesFolderUri)
		{
			_resourcesFolderUri = resourcesFolderUri;
		}
		/// <summary>
		/// Linear, case-insensitive scan that expects the leading dot. For example, ".DOCX" returns
		/// Docx, while "docx", null or an empty string returns Unknown.
		/// </summary>
		internal static FileFormat FindFormatByExtension(string ext)
		{
			if (string.IsNullOrEmpty(ext))
				return FileFormat.Unknown;
			foreach (var kv in ExtensionMap)
			{
				if (string.Equals(kv.Value, ext, StringComparison.OrdinalIgnoreCase))
					return kv.Key;
			}
			return FileFormat.Unknown;
		}
	}
}
