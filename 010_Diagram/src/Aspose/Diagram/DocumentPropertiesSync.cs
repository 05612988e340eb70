/*
 * Reads document-level properties from a token source into a DocumentProperties object. Run first
 * requires the opening token's name to equal one of two accepted values and throws a localized
 * diagram error otherwise. It then loops over the remaining tokens. Each name is mapped through a
 * shared dictionary, built on first use, to one of fourteen Pull methods, which reads the value
 * from the same source and stores it on the matching property. The source is disposed when Run
 * ends, on both normal and exceptional exits. BuildDocumentItems registers the same fourteen names
 * in the options registry, each with one MethodInvoker bound to this instance.
 */
namespace Aspose.Diagram
{
	internal sealed class DocumentPropertiesSync : ProcessorBase
	{
		/// <summary>
		/// Target object that every Pull method overwrites; it is set once in the constructor.
		/// </summary>
		private DocumentProperties properties;

		/// <summary>
		/// admp() is called on properties before the base constructor runs, so a null properties
		/// argument throws NullReferenceException before any field is set.
		/// </summary>
		public DocumentPropertiesSync(Aspose.Diagram.DocumentProperties properties, DisposableBase owner) : base(properties.admp(), owner)
		{
			this.properties = properties;
		}

		/// <summary>
		/// Registers the fourteen names that Run recognizes, in the same order as Run's lookup
		/// table, each paired with a single MethodInvoker on this instance.
		/// </summary>
		protected void BuildDocumentItems()
		{
			this.GetOptions().Register(StringTable.GetString2(-231439739), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231439719)) });
			this.GetOptions().Register(StringTable.GetString2(-231440023), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231440001)) });
			this.GetOptions().Register(StringTable.GetString2(-231440055), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231440033)) });
			this.GetOptions().Register(StringTable.GetString2(-231440087), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231440072)) });
			this.GetOptions().Register(StringTable.GetString2(-231440117), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231440107)) });
			this.GetOptions().Register(StringTable.GetString2(-231439901), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231439887)) });
			this.GetOptions().Register(StringTable.GetString2(-231439905), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231439954)) });
			this.GetOptions().Register(StringTable.GetString2(-231439942), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231439991)) });
			this.GetOptions().Register(StringTable.GetString2(-231439980), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231440277)) });
			this.GetOptions().Register(StringTable.GetString2(-231415741), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231440266)) });
			this.GetOptions().Register(StringTable.GetString2(-231440315), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231440300)) });
			this.GetOptions().Register(StringTable.GetString2(-231440345), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231440331)) });
			this.GetOptions().Register(StringTable.GetString2(-231420863), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231440377)) });
			this.GetOptions().Register(StringTable.GetString2(-231440367), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231440131)) });
		}

		public override void Run()
		{
			try
			{
				TokenReader reader = new TokenReader();
				reader.ooh(string.Empty);
				// The first read must succeed and produce one of the two accepted names. A failed
				// read or any other name raises the diagram error, with the first accepted name as
				// the format argument, before any property is touched.
				if (!(this.GetSource().dsr(reader) && (reader.ooh() == StringTable.GetString2(-231420478) || reader.ooh() == StringTable.GetString2(-231415155))))
				{
					DiagramErrors.ThrowDiagramError(LocalizedStrings.LookupFormat(StringTable.GetString2(-231437214), new string[]
					{
						StringTable.GetString2(-231420478)
					}));
				}
				// Each later read passes the owner's wom() value to dsr, and the loop stops as
				// soon as dsr returns false.
				while (this.source.dsr(reader, this.GetOwner().wom()))
				{
					string text;
					// A token with a null name is skipped without any Pull call.
					if ((text = reader.ooh()) != null)
					{
						// The name-to-index table is built only when the static field is still
						// null and is then reused by every instance. Its indices 0 to 13 must stay
						// in step with the switch cases below.
						if (LookupTables.abyx == null)
						{
							System.Collections.Generic.Dictionary<string, int> dictionary = new System.Collections.Generic.Dictionary<string, int>(14);
							dictionary.Add(StringTable.GetString2(-231439739), 0);
							dictionary.Add(StringTable.GetString2(-231440023), 1);
							dictionary.Add(StringTable.GetString2(-231440055), 2);
							dictionary.Add(StringTable.GetString2(-231440087), 3);
							dictionary.Add(StringTable.GetString2(-231440117), 4);
							dictionary.Add(StringTable.GetString2(-231439901), 5);
							dictionary.Add(StringTable.GetString2(-231439905), 6);
							dictionary.Add(StringTable.GetString2(-231439942), 7);
							dictionary.Add(StringTable.GetString2(-231439980), 8);
							dictionary.Add(StringTable.GetString2(-231415741), 9);
							dictionary.Add(StringTable.GetString2(-231440315), 10);
							dictionary.Add(StringTable.GetString2(-231440345), 11);
							dictionary.Add(StringTable.GetString2(-231420863), 12);
							dictionary.Add(StringTable.GetString2(-231440367), 13);
							LookupTables.abyx = dictionary;
						}
						int num;
						// A name missing from the table makes no Pull call, and the loop moves on.
						// For example, a name mapped to 6 calls PullTimeSaved, and one mapped to 9
						// calls PullDescription.
						if (LookupTables.abyx.TryGetValue(text, out num))
						{
							switch (num)
							{
							case 0:
								this.PullTitle();
								break;
							case 1:
								this.PullSubject();
								break;
							case 2:
								this.PullCreator();
								break;
							case 3:
								this.PullKeywords();
								break;
							case 4:
								this.PullTimePrinted();
								break;
							case 5:
								this.PullTimeCreated();
								break;
							case 6:
								this.PullTimeSaved();
								break;
							case 7:
								this.PullCategory();
								break;
							case 8:
								this.PullLanguage();
								break;
							case 9:
								this.PullDescription();
								break;
							case 10:
								this.PullTemplate();
								break;
							case 11:
								this.PullManager();
								break;
							case 12:
								this.PullCompany();
								break;
							case 13:
								this.PullHyperlinkBase();
								break;
							}
						}
					}
				}
			}
			finally
			{
				// Disposing here releases the source on every exit path, including the header
				// error thrown above and any exception raised inside a Pull method.
				this.GetSource().Dispose();
			}
		}

		/// <summary>
		/// Each string Pull method reads the current token's value with dsu() and replaces whatever
		/// the property held before.
		/// </summary>
		public void PullTitle()
		{
			this.properties.Title = this.GetSource().dsu();
		}

		public void PullSubject()
		{
			this.properties.Subject = this.GetSource().dsu();
		}

		public void PullCreator()
		{
			this.properties.Creator = this.GetSource().dsu();
		}

		public void PullManager()
		{
			this.properties.Manager = this.GetSource().dsu();
		}

		public void PullLanguage()
		{
			this.properties.Language = this.GetSource().dsu();
		}

		public void PullCompany()
		{
			this.properties.Company = this.GetSource().dsu();
		}

		public void PullCategory()
		{
			this.properties.Category = this.GetSource().dsu();
		}

		public void PullKeywords()
		{
			this.properties.Keywords = this.GetSource().dsu();
		}

		public void PullHyperlinkBase()
		{
			this.properties.HyperlinkBase = this.GetSource().dsu();
		}

		public void PullTemplate()
		{
			this.properties.Template = this.GetSource().dsu();
		}

		public void PullTimeCreated()
		{
			// Unlike the string Pull methods, the three time Pull methods pass the property's
			// current value into dss and store whatever dss returns.
			this.properties.TimeCreated = this.GetSource().dss(this.properties.TimeCreated);
		}

		public void PullTimeSaved()
		{
			this.properties.TimeSaved = this.GetSource().dss(this.properties.TimeSaved);
		}

		public void PullTimePrinted()
		{
			this.properties.TimePrinted = this.GetSource().dss(this.properties.TimePrinted);
		}

		public void PullDescription()
		{
			this.properties.Desc = this.GetSource().dsu();
		}
	}
}
