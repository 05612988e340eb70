/*
 * Reads document-level settings into a DocumentSettings object. OnProcess reads five integer
 * attributes and passes each current value as the default. OnEnd then walks the child elements
 * inside the owner's element. It hands each recognized name to a reader method, which stores one
 * value taken from the current source position, and it skips names it does not recognize.
 * RegisterHandlers binds element names to invokers on this instance, and it should stay in step
 * with the names that OnEnd checks.
 */
using Aspose.Diagram;

internal sealed class DocumentSettingsReader : ProcessorBase
{
	/// <summary>
	/// This is the instance the caller passed in, and every Read method writes into it directly, so
	/// the results appear on the caller's object.
	/// </summary>
	private DocumentSettings settings;

	public DocumentSettingsReader(DocumentSettings settings, TokenStreamReader reader)
		: base(settings.GetDocument(), reader)
	{
		this.settings = settings;
	}

	protected override void OnEnd()
	{
		TokenReader token = new TokenReader();
		token.SetName(string.Empty);
		// Loops while ReaderHelper reports another element within the owner's element name.
		while (ReaderHelper.ReadNextElement(token, GetOwner().GetElementName()))
		{
			string name = token.GetName();
			// A null name matches no branch, so the loop moves on to the next element.
			if (name == null)
			{
				continue;
			}
			// Each branch compares against the same table names used in RegisterHandlers, and a
			// name that matches no branch is ignored without an error.
			if (name == StringTable.GetString2(-231424074))
			{
				ReadGlueSettings();
			}
			else if (name == StringTable.GetString2(-231424127))
			{
				ReadSnapSettings();
			}
			else if (name == StringTable.GetString2(-231424404))
			{
				ReadSnapExtensions();
			}
			else if (name == StringTable.GetString2(-231424391))
			{
				ReadSnapAngle();
			}
			else if (name == StringTable.GetString2(-231424439))
			{
				ReadDynamicGrid();
			}
			else if (name == StringTable.GetString2(-231424430))
			{
				ReadProtectStyles();
			}
			else if (name == StringTable.GetString2(-231424450))
			{
				ReadProtectShapes();
			}
			else if (name == StringTable.GetString2(-231424502))
			{
				ReadProtectMasters();
			}
			else if (name == StringTable.GetString2(-231424489))
			{
				ReadProtectBackgrounds();
			}
			else if (name == StringTable.GetString2(-231424285))
			{
				ReadCustomMenusFile();
			}
			else if (name == StringTable.GetString2(-231424311))
			{
				ReadCustomToolbarsFile();
			}
			else if (name == StringTable.GetString2(-231424302))
			{
				ReadAttachedToolbars();
			}
		}
	}

	protected void RegisterHandlers()
	{
		GetOptions().Register(StringTable.GetString2(-231424074),
			new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231424327)) });
		GetOptions().Register(StringTable.GetString2(-231424127),
			new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231424384)) });
		GetOptions().Register(StringTable.GetString2(-231424404),
			new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231424657)) });
		GetOptions().Register(StringTable.GetString2(-231424656),
			new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231424703)) });
		GetOptions().Register(StringTable.GetString2(-231424391),
			new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231424722)) });
		GetOptions().Register(StringTable.GetString2(-231424439),
			new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231424710)) });
		GetOptions().Register(StringTable.GetString2(-231424430),
			new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231424737)) });
		GetOptions().Register(StringTable.GetString2(-231424450),
			new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231424537)) });
		GetOptions().Register(StringTable.GetString2(-231424502),
			new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231424561)) });
		GetOptions().Register(StringTable.GetString2(-231424489),
			new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231424560)) });
		GetOptions().Register(StringTable.GetString2(-231424285),
			new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231424584)) });
		GetOptions().Register(StringTable.GetString2(-231424311),
			new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231424638)) });
		GetOptions().Register(StringTable.GetString2(-231424302),
			new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231424921)) });
	}

	protected override void OnProcess()
	{
		settings.TopPage = GetSource().ReadIntAttribute(StringTable.GetString2(-231424950), settings.TopPage);
		settings.DefaultTextStyle = GetSource().ReadIntAttribute(StringTable.GetString2(-231424936), settings.DefaultTextStyle);
		settings.DefaultLineStyle = GetSource().ReadIntAttribute(StringTable.GetString2(-231424985), settings.DefaultLineStyle);
		settings.DefaultFillStyle = GetSource().ReadIntAttribute(StringTable.GetString2(-231425010), settings.DefaultFillStyle);
		settings.DefaultGuideStyle = GetSource().ReadIntAttribute(StringTable.GetString2(-231425003), settings.DefaultGuideStyle);
	}

	public void ReadGlueSettings()
	{
		// The int is cast straight to the enum, here and in the next two readers, so values
		// outside the enum's named members are kept as they are.
		settings.GlueSettings = (GlueSettings)GetSource().ReadInt();
	}

	public void ReadSnapSettings()
	{
		settings.SnapSettings = (SnapSettings)GetSource().ReadInt();
	}

	public void ReadSnapExtensions()
	{
		settings.SnapExtensions = (SnapExtensions)GetSource().ReadInt();
	}

	public void ReadEmptyBlock()
	{
	}

	public void ReadSnapAngle()
	{
		double angle = GetSource().ReadDouble();
		// Each element appends to the list, so several elements give several angles. Nothing here
		// clears earlier entries, so reading a second time adds duplicates.
		settings.SnapAngles.Add(angle);
	}

	public void ReadDynamicGrid()
	{
		// Each protect or grid flag is a single boolean, and a repeated element overwrites the
		// earlier value.
		settings.DynamicGridEnabled = GetSource().ReadBool();
	}

	public void ReadProtectStyles()
	{
		settings.ProtectStyles = GetSource().ReadBool();
	}

	public void ReadProtectShapes()
	{
		settings.ProtectShapes = GetSource().ReadBool();
	}

	public void ReadProtectMasters()
	{
		settings.ProtectMasters = GetSource().ReadBool();
	}

	public void ReadProtectBackgrounds()
	{
		settings.ProtectBkgnds = GetSource().ReadBool();
	}

	public void ReadCustomMenusFile()
	{
		settings.CustomMenusFile = GetSource().ReadTextValue();
	}

	public void ReadCustomToolbarsFile()
	{
		settings.CustomToolbarsFile = GetSource().ReadTextValue();
	}

	public void ReadAttachedToolbars()
	{
		// The value is stored as raw bytes with no decoding.
		settings.AttachedToolbars = GetSource().ReadBytes();
	}
}
