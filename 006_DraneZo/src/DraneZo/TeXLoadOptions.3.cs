using DraneZo.Text;
using System;
using System.Drawing;

namespace DraneZo;

/// <summary>
/// Configures a TeX load. The constructor marks the format as TEX and builds one engine
/// configuration from the environment in nonstop mode, and that configuration is kept for the
/// instance's lifetime. Repeat, SubsetFonts, DateTime, NoLigatures and RasterizeFormulas have no
/// fields of their own; they read and write that configuration directly. Directories are stored
/// wrapped in adapters that internal callers retrieve as archives. Page size and load result are
/// filled in by the loading code, not by users.
/// </summary>
public class TeXLoadOptions : LoadOptions
{
	private string jobName;
	private readonly TeXEngineConfig engineConfig;
	private InputDirectoryAdapter inputDirectory;
	private OutputDirectoryAdapter outputDirectory;
	private InputDirectoryAdapter requiredInputDirectory;
	private bool showTerminalOutput;
	private TeXLoadResult loadResult;
	private SizeF pageSize;

	public TeXLoadOptions()
	{
		hhby = LoadFormat.TEX;
		engineConfig = TeXEngineConfig.gbya(TeXEnvironment.diuo());
		engineConfig.gbxc(TeXEngineMode.NonstopMode);
		engineConfig.gbxe(true);
		engineConfig.gbxg(new EnabledFlag());
	}

	/// <summary>
	/// Maps each known engine code to its public counterpart; any other value becomes
	/// InvalidResult. Until this runs, GetLoadResult returns the enum's default.
	/// </summary>
	internal void SetLoadResult(TeXResultCode resultCode)
	{
		switch (resultCode)
		{
			case TeXResultCode.Spotless:
				loadResult = TeXLoadResult.Spotless;
				break;
			case TeXResultCode.ErrorMessageIssued:
				loadResult = TeXLoadResult.ErrorMessageIssued;
				break;
			case TeXResultCode.WarningIssued:
				loadResult = TeXLoadResult.WarningIssued;
				break;
			case TeXResultCode.FatalErrorStop:
				loadResult = TeXLoadResult.FatalErrorStop;
				break;
			default:
				loadResult = TeXLoadResult.InvalidResult;
				break;
		}
	}

	internal TeXEngineConfig GetEngineConfig()
	{
		return engineConfig;
	}

	public string JobName
	{
		get
		{
			return jobName;
		}
		set
		{
			jobName = value;
		}
	}

	public ITeXInputDirectory InputDirectory
	{
		get
		{
			// Null only when never assigned: the setter wraps even a null value in a new adapter,
			// so a later read goes through cxim.
			if (inputDirectory == null)
			{
				return null;
			}

			return inputDirectory.cxim();
		}
		set
		{
			inputDirectory = new InputDirectoryAdapter(value);
		}
	}

	internal IArchive GetInputDirectoryHolder()
	{
		return inputDirectory;
	}

	public ITeXOutputDirectory OutputDirectory
	{
		get
		{
			if (outputDirectory == null)
			{
				return null;
			}

			return outputDirectory.clmi();
		}
		set
		{
			outputDirectory = new OutputDirectoryAdapter(value);
		}
	}

	internal IPrefixMap GetOutputDirectoryHolder()
	{
		return outputDirectory;
	}

	/// <summary>
	/// Stored exactly like InputDirectory, in its own adapter, with the same never-assigned null
	/// rule.
	/// </summary>
	public ITeXInputDirectory RequiredInputDirectory
	{
		get
		{
			if (requiredInputDirectory == null)
			{
				return null;
			}
			return requiredInputDirectory.cxim();
		}
		set
		{
			requiredInputDirectory = new InputDirectoryAdapter(value);
		}
	}

	internal IArchive GetRequiredInputHolder()
	{
		return requiredInputDirectory;
	}

	public bool Repeat
	{
		get
		{
			return engineConfig.gbxj();
		}
		set
		{
			engineConfig.gbxk(value);
		}
	}

	public bool SubsetFonts
	{
		get
		{
			return engineConfig.gbxf().czri();
		}
		set
		{
			engineConfig.gbxf().czrj(value);
		}
	}

	public bool ShowTerminalOutput
	{
		get
		{
			return showTerminalOutput;
		}
		set
		{
			showTerminalOutput = value;
		}
	}

	public DateTime DateTime
	{
		get
		{
			return engineConfig.gbxh();
		}
		set
		{
			engineConfig.gbxi(value);
		}
	}

	public bool NoLigatures
	{
		get
		{
			return engineConfig.gbxl();
		}
		set
		{
			engineConfig.gbxm(value);
		}
	}

	public bool RasterizeFormulas
	{
		get
		{
			return engineConfig.gbxf().czrk();
		}
		set
		{
			engineConfig.gbxf().czrl(value);
		}
	}

	internal SizeF GetPageSize()
	{
		return pageSize;
	}

	internal void SetPageSize(SizeF page)
	{
		pageSize = page;
	}

	public TeXLoadResult GetLoadResult()
	{
		return loadResult;
	}
}
