/*
 * Reads and writes DocumentSettings. On load, OnLoad pulls five page and style indices from
 * attributes, passing each current value along with its name, and OnFinish walks the child tokens
 * of the "DocumentSettings" element, dispatching each by name to a Read method. On save,
 * WriteHeader writes the same five values as attributes and WriteFooter writes the remaining
 * settings as child elements in a fixed order. The element names the Write methods emit match the
 * cases read back, including the "double" items nested in "SnapAngles".
 */
using Aspose.Diagram;

	/// <summary>
	/// Provide methods for serialization/deserialization of <see cref="DocumentSettings"/> instances
	/// </summary>
	internal sealed class DocumentSettingsSerializer : DocumentProcessorBase
	{
		private readonly DocumentSettings settings;

		public DocumentSettingsSerializer(DocumentSettings e, DisposableBase2 f) : base(e.adnl(), f)
		{
			this.settings = e;
		}

        protected override void OnFinish()
        {
            TokenReader e = new TokenReader();
            // Loops while eyo yields another token inside "DocumentSettings"; a name with no case
            // falls to default and is skipped, so an unknown element does not stop the read.
            while (GetSheet().eyo(e, "DocumentSettings"))
            {
                switch (e.ooh())
                {
                    case "GlueSettings":

                        this.ReadGlueSettings();
                        break;
                    case "SnapSettings":

                        this.ReadSnapSettings();
                        break;
                    case "SnapExtensions":

                        this.ReadSnapExtensions();
                        break;
                    // The SnapAngles wrapper carries no data of its own; its angles arrive as the
                    // "double" tokens handled by the next case.
                    case "SnapAngles":

                        this.ReadSnapAnglesHeader();
                        break;
                    // Each "double" token adds one angle, so a wrapper holding three doubles adds
                    // three entries in file order.
                    case "double":

                        this.ReadSnapAngle();
                        break;
                    case "DynamicGridEnabled":

                        this.ReadDynamicGridEnabled();
                        break;
                    case "ProtectStyles":

                        this.ReadProtectStyles();
                        break;
                    case "ProtectShapes":

                        this.ReadProtectShapes();
                        break;
                    case "ProtectMasters":

                        this.ReadProtectMasters();
                        break;
                    case "ProtectBkgnds":

                        this.ReadProtectBkgnds();
                        break;
                    case "CustomMenusFile":

                        this.ReadCustomMenusFile();
                        break;
                    case "CustomToolbarsFile":

                        this.ReadCustomToolbarsFile();
                        break;
                    case "AttachedToolbars":

                        this.ReadAttachedToolbars();
                        break;
                    default:
                        break;
                }
            }
        }
		protected override void WriteFooter()
		{
			// This is the order the elements appear in the output; the reader's switch accepts
			// them in any order.
			this.WriteGlueSettings("GlueSettings");
			this.WriteSnapSettings("SnapSettings");
			this.WriteSnapExtensions("SnapExtensions");
			this.WriteSnapAngles("SnapAngles");
			this.WriteDynamicGridEnabled("DynamicGridEnabled");
			this.WriteProtectStyles("ProtectStyles");
			this.WriteProtectShapes("ProtectShapes");
			this.WriteProtectMasters("ProtectMasters");
			this.WriteProtectBkgnds("ProtectBkgnds");
			this.WriteCustomMenusFile("CustomMenusFile");
			this.WriteCustomToolbarsFile("CustomToolbarsFile");
			this.WriteAttachedToolbars("AttachedToolbars");
		}
		protected override void OnLoad()
		{
			this.settings.TopPage = GetSheet().eyo("TopPage", (int) this.settings.TopPage);
			this.settings.DefaultTextStyle = GetSheet().eyo("DefaultTextStyle", (int) this.settings.DefaultTextStyle);
			this.settings.DefaultLineStyle = GetSheet().eyo("DefaultLineStyle", (int) this.settings.DefaultLineStyle);
			this.settings.DefaultFillStyle = GetSheet().eyo("DefaultFillStyle", (int) this.settings.DefaultFillStyle);
			this.settings.DefaultGuideStyle = GetSheet().eyo("DefaultGuideStyle", (int) this.settings.DefaultGuideStyle);
		}
		protected override void WriteHeader()
		{
			// These five attribute names mirror the ones OnLoad reads, so a written header loads
			// back into the same properties.
			GetList().snw("TopPage", (int) this.settings.TopPage);
			GetList().snw("DefaultTextStyle", (int) this.settings.DefaultTextStyle);
			GetList().snw("DefaultLineStyle", (int) this.settings.DefaultLineStyle);
			GetList().snw("DefaultFillStyle", (int) this.settings.DefaultFillStyle);
			GetList().snw("DefaultGuideStyle", (int) this.settings.DefaultGuideStyle);
		}
		public void ReadGlueSettings()
		{
			// The object from eyv is unboxed into the enum, so it must hold a value of that enum
			// or of its underlying integer type, or the cast throws InvalidCastException.
			settings.GlueSettings = (GlueSettings) GetSheet().eyv();
		}

		public void ReadSnapSettings()
		{
			settings.SnapSettings = (SnapSettings) GetSheet().eyv();
		}

		public void ReadSnapExtensions()
		{
			settings.SnapExtensions = (SnapExtensions) GetSheet().eyv();
		}

		public void ReadSnapAnglesHeader()
		{

		}

		public void ReadSnapAngle()
		{
			// The angle is appended without clearing the list first, so any angles already in
			// SnapAngles before the read stay ahead of the loaded ones.
			double e = this.GetSheet().eyx();
			this.settings.SnapAngles.Add(e);
		}
		public void ReadDynamicGridEnabled()
		{
			this.settings.DynamicGridEnabled = this.GetSheet().eyw();
		}

		public void ReadProtectStyles()
		{
			this.settings.ProtectStyles = this.GetSheet().eyw();
		}

		public void ReadProtectShapes()
		{
			this.settings.ProtectShapes = this.GetSheet().eyw();
		}

		public void ReadProtectMasters()
		{
			this.settings.ProtectMasters = this.GetSheet().eyw();
		}

		public void ReadProtectBkgnds()
		{
			this.settings.ProtectBkgnds = this.GetSheet().eyw();
		}

		public void ReadCustomMenusFile()
		{
			this.settings.CustomMenusFile = this.GetSheet().eys();
		}

		public void ReadCustomToolbarsFile()
		{

			this.settings.CustomToolbarsFile = this.GetSheet().eys();
		}

		public void ReadAttachedToolbars()
		{

			// eyy fills the byte-array property that WriteAttachedToolbars later writes back.
			this.settings.AttachedToolbars = this.GetSheet().eyy();
		}
		public void WriteGlueSettings(string e)
		{
            // Enum settings are written as their integer values and come back through the casts in
            // the matching Read methods.
            this.GetList().snv(e, (int) this.settings.GlueSettings);
		}
		public void WriteSnapSettings(string e)
		{
            this.GetList().snv(e, (int) this.settings.SnapSettings);
		}
		public void WriteSnapExtensions(string e)
		{
            this.GetList().snv(e, (int) this.settings.SnapExtensions);
		}
		public void WriteSnapAngles(string e)
		{
			// A list still at its default writes nothing, so a later read sees no SnapAngles
			// element and leaves the list as it was.
			if (!settings.SnapAngles.IsDefault)
			{
				// The one-argument snv and the argument-free snw bracket the item writes, so the
				// "double" entries sit between them.
				GetList().snv("SnapAngles");
				WriteSnapAngleItems("double");
				GetList().snw();
			}
		}
		public void WriteSnapAngleItems(string e)
		{
			foreach (double f in settings.SnapAngles)
			{
				// Each angle becomes one "double" element, the name OnFinish routes to
				// ReadSnapAngle.
				GetList().snv(e, f);
			}
		}
		public void WriteDynamicGridEnabled(string e)
		{
            this.GetList().snv(e, this.settings.DynamicGridEnabled);
		}
		public void WriteProtectStyles(string e)
		{
            this.GetList().snv(e, this.settings.ProtectStyles);
		}
		public void WriteProtectShapes(string e)
		{
            this.GetList().snv(e, this.settings.ProtectShapes);
		}
		public void WriteProtectMasters(string e)
		{
            this.GetList().snv(e, this.settings.ProtectMasters);
		}
		public void WriteProtectBkgnds(string e)
		{
            this.GetList().snv(e, this.settings.ProtectBkgnds);
		}
		public void WriteCustomMenusFile(string e)
		{
            this.GetList().snv(e, this.settings.CustomMenusFile);
		}
		public void WriteCustomToolbarsFile(string e)
		{
            this.GetList().snv(e, this.settings.CustomToolbarsFile);
		}
		public void WriteAttachedToolbars(string e)
		{
			byte[] f = settings.AttachedToolbars;
            this.GetList().snv(e, f);
		}
    }
