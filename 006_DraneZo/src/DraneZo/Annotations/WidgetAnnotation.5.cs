using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using DraneZo.Forms;

namespace DraneZo.Annotations
{
	/// <summary>
	/// Widget flags live in the Flags field while hbkr() returns null, and in the flags entry of
	/// hbks() once it does. ReadOnly, Required and Exportable read from whichever of the two
	/// applies.
	/// </summary>
	public class WidgetAnnotation : Annotation
	{
		/// <summary>
		/// Bit masks: 1 is read-only, 2 is required, and 4 set means not exportable. These only
		/// count while hbkr() is null.
		/// </summary>
		protected int Flags;

		private PdfAction onActivated;

		private AnnotationActionCollection actions;

		private DefaultAppearance defaultAppearance;

		private DraneZo.Forms.Field parent;

		/// <summary>
		/// Initializes a new instance of the <see cref="T:DraneZo.Annotations.WidgetAnnotation" /> class.
		/// </summary>
		internal WidgetAnnotation(IVisualElement d, Document doc)
			: base(d, doc)
		{
			actions = new AnnotationActionCollection(hbkr());
			// Only a non-zero value is written, so a missing entry stands for zero, which is
			// GetFlags' default.
			if (Flags != 0)
			{
				hbks().Add(ResourceStrings.dsku(8423351), new PdfNumber(Flags));
			}
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="T:DraneZo.Annotations.WidgetAnnotation" /> class.
		/// </summary>
		/// <param name="doc">Target document</param>
		public WidgetAnnotation(Document doc)
			: base(doc)
		{
			actions = new AnnotationActionCollection(hbkr());
		}

		/// <summary>
		/// Gets or sets action performed when form field is mouse entered.
		/// </summary>
		public PdfAction OnActivated
		{
			get
			{
				// Parsed once from the entry and cached. While the entry is absent the getter
				// returns null and checks the entry again on the next call.
				if (onActivated == null && hbks().ContainsKey(ResourceStrings.dsku(8919675)))
				{
					onActivated = PdfAction.hbxz(hbks()[ResourceStrings.dsku(8919675)].__n28c6ef506e0eb1206cc12626());
				}
				return onActivated;
			}
			set
			{
				onActivated = value;
				if (value != null)
				{
					if (onActivated.hbxv() == null)
					{
						onActivated.hbxw(onActivated.hbxv());
					}
					hbks().SetEntry(ResourceStrings.dsku(8919675), onActivated.hbxv());
				}
				else
				{
					// Assigning null also removes the stored entry, so the action does not come
					// back on the next read.
					hbks().Remove(ResourceStrings.dsku(8919675));
				}
			}
		}

		/// <summary>
		/// Gets <see cref="T:DraneZo.Annotations.AnnotationActionCollection" /> collection, which stores destinations to jump to
		/// accoriding to mouse actions on annotation
		/// </summary>
		public AnnotationActionCollection Actions => actions;

		/// <summary>
		/// Gets or sets highlighting mode for widget annotation.
		/// </summary>
		public HighlightingMode Highlighting
		{
			get
			{
				return HighlightingModeConverter.bhvn(FloatingPointUtils.cvlz(hbks(), ResourceStrings.dsku(9069333)));
			}
			set
			{
				hbks().SetEntry(ResourceStrings.dsku(9069333), new PdfName(HighlightingModeConverter.bhvm(value)));
			}
		}

		/// <summary>
		/// Reference to parent field for current <see cref="T:DraneZo.Annotations.WidgetAnnotation" /> class.
		/// </summary>
		public DraneZo.Forms.Field Parent
		{
			get
			{
				// Resolved lazily from the entry on first access. SetParent replaces this cached
				// value.
				if (parent == null)
				{
					parent = DraneZo.Forms.Field.hfal(hbks()[ResourceStrings.dsku(9435828)] as IVisualElement, null) as DraneZo.Forms.Field;
				}
				return parent;
			}
		}

		internal void SetParent(DraneZo.Forms.Field field)
		{
			parent = field;
		}

		/// <summary>
		/// Reuses a default-resources font whose hino() key matches; otherwise adds the font and
		/// returns the new key. Returns null when the condition below fails.
		/// </summary>
		private string GetFontResourceName(DraneZo.Text.Font f)
		{
			// This changes the caller's font object, not a copy.
			f.IsSubset = false;
			string fontName = null;
			if ((hbkc.Form.DefaultResources ?? hbkc.Form.hfec()) != null)
			{
				foreach (string key in hbkc.Form.DefaultResources.Fonts.hiok().GetKeys())
				{
					DraneZo.Text.Font font = hbkc.Form.DefaultResources.Fonts[key];
					if (f.hino().__nddc3d33fbcee157715c5345f() == font.hino().__nddc3d33fbcee157715c5345f())
					{
						fontName = key;
						break;
					}
				}
				if (fontName == null)
				{
					hbkc.Form.DefaultResources.Fonts.Add(f, out fontName);
				}
			}
			return fontName;
		}

		/// <summary>
		/// Gets or sets the default appearance for annotation.
		/// </summary>
		public DefaultAppearance DefaultAppearance
		{
			get
			{
				// Lookup order: the own entry, then the first kid, then the parent, then the
				// entries of hbks(). The result stays cached until the setter clears it.
				if (defaultAppearance == null)
				{
					if (hbks().ContainsKey(ResourceStrings.dsku(8423908)))
					{
						defaultAppearance = new DefaultAppearance(hbks()[ResourceStrings.dsku(8423908)]);
					}
					else if (hbks().ContainsKey(ResourceStrings.dsku(9435525)))
					{
						if (hbks()[ResourceStrings.dsku(9435525)].__n5fb146a720fb5affc21f4a9d())
						{
							INodeList2 value = hbks()[ResourceStrings.dsku(9435525)].__n61778989a5dccb0a2de1a27e();
							// Only the first kid is consulted. An empty kids list falls through to
							// the fallback below.
							if (value.ItemCount() > 0)
							{
								PdfObject kid = value[0];
								if (kid.__nae84a16ebfa3e898e821ab25())
								{
									kid = kid.__nd963eb93f6b70420ccb8d5bb().GetParent();
								}
								if (kid.__n0e1a5f7d23db4b01eb6d6587() && kid.__n28c6ef506e0eb1206cc12626().ContainsKey(ResourceStrings.dsku(8423908)))
								{
									defaultAppearance = new DefaultAppearance(kid.__n28c6ef506e0eb1206cc12626()[ResourceStrings.dsku(8423908)]);
								}
							}
						}
					}
					else if (hbks().ContainsKey(ResourceStrings.dsku(9435828)))
					{
						PdfObject parentObject;
						if (hbks()[ResourceStrings.dsku(9435828)].__nae84a16ebfa3e898e821ab25())
						{
							parentObject = hbks()[ResourceStrings.dsku(9435828)].__nd963eb93f6b70420ccb8d5bb().__n70b6bbfe5fe271748b8f4bcb();
						}
						else
						{
							parentObject = hbks()[ResourceStrings.dsku(9435828)];
						}
						if (parentObject.__n0e1a5f7d23db4b01eb6d6587())
						{
							IPropertyMap parentEntries = parentObject.__n28c6ef506e0eb1206cc12626();
							if (parentEntries.ContainsKey(ResourceStrings.dsku(8423908)))
							{
								defaultAppearance = new DefaultAppearance(parentEntries[ResourceStrings.dsku(8423908)]);
							}
						}
					}
					// This fallback means the getter never returns null.
					if (defaultAppearance == null)
					{
						defaultAppearance = new DefaultAppearance(hbks());
					}
				}
				return defaultAppearance;
			}
			set
			{
				// Only Font was given, so the resource name is taken from the form's default
				// fonts. This sets FontName on the caller's object.
				if (value.FontName == null && value.Font != null)
				{
					value.FontName = GetFontResourceName(value.Font);
				}
				PdfObject appearanceObject = value.hbpn(hbks());
				// The same object is written here and to every kid below, so they all share one
				// appearance entry.
				hbks().SetEntry(ResourceStrings.dsku(8423908), appearanceObject);
				// Cleared so the next read is rebuilt from the stored entries instead of returning
				// the assigned object.
				defaultAppearance = null;
				if (hbks().ContainsKey(ResourceStrings.dsku(9435525)) && hbks()[ResourceStrings.dsku(9435525)].__n5fb146a720fb5affc21f4a9d())
				{
					System.Collections.Generic.IEnumerator<PdfObject> enumerator = hbks()[ResourceStrings.dsku(9435525)].__n61778989a5dccb0a2de1a27e().GetEnumerator();
					try
					{
						while (enumerator.MoveNext())
						{
							PdfObject current = enumerator.Current;
							IPropertyMap kidEntries;
							if (current.__nae84a16ebfa3e898e821ab25())
							{
								kidEntries = current.__nd963eb93f6b70420ccb8d5bb().GetParent().__n28c6ef506e0eb1206cc12626();
							}
							else
							{
								kidEntries = current.__n28c6ef506e0eb1206cc12626();
							}
							kidEntries.SetEntry(ResourceStrings.dsku(8423908), appearanceObject);
						}
					}
					finally
					{
						enumerator.Dispose();
					}
				}
				// Runs after the own entry and all kid entries hold the new value.
				__nfcd16dad85b53eca7318a99a();
			}
		}

		/// <summary>
		/// Identifies whether annotation is read-only. This value is overriden by Field settings.
		/// </summary>
		public bool ReadOnly
		{
			get
			{
				if (hbkr() == null)
				{
					return (Flags & 1) != 0;
				}
				return (GetFlags(hbkr()) & 1) != 0;
			}
			set
			{
				SetFlag(1, value);
			}
		}

		/// <summary>
		/// Identifies whether annotation is required. This value is overriden by Field settings.
		/// </summary>
		public bool Required
		{
			get
			{
				if (hbkr() == null)
				{
					return (Flags & 2) != 0;
				}
				return (GetFlags(hbkr()) & 2) != 0;
			}
			set
			{
				SetFlag(2, value);
			}
		}

		/// <summary>
		/// Identifies whether annotation is exportable. This value is overriden by Field settings.
		/// </summary>
		public bool Exportable
		{
			get
			{
				if (hbkr() == null)
				{
					// Inverted: an unset bit 4 means exportable, so a field without flags is
					// exportable.
					return (Flags & 4) == 0;
				}
				return (GetFlags(hbkr()) & 4) == 0;
			}
			set
			{
				// Clearing bit 4 marks the annotation exportable.
				SetFlag(4, !value);
			}
		}

		/// <summary>
		/// Returns <see cref="T:DraneZo.Annotations.AnnotationType.Widget" />.
		/// </summary>
		public override AnnotationType AnnotationType
		{
			get
			{
				return AnnotationType.Widget;
			}
		}

		internal bool HasSignature()
		{
			bool result = false;
			// True only for a SignatureField that has a signature entry whose filter name equals
			// SignatureFilterNames.gdqf.
			if (this is SignatureField signatureField && signatureField.Signature != null && signatureField.Signature.hfjp() != null)
			{
				foreach (SignatureEntry item in signatureField.Signature.hfjp())
				{
					if (item.glke().ToString() == SignatureFilterNames.gdqf)
					{
						result = true;
						break;
					}
				}
			}
			return result;
		}

		/// <summary>Called when annotation has Accept() method calleds</summary>
		/// <param name="visitor">The visitor to accept.</param>
		public override void Accept(AnnotationSelector visitor)
		{
			visitor.Visit(this);
		}

		internal override void InitializeWidget(PdfContext cloneContext, Rectangle clonedPageRect)
		{
			base.hbkp(cloneContext, clonedPageRect);
			hbks().Add(ResourceStrings.dsku(9434706), new PdfName(ResourceStrings.dsku(8421461)));
			if (Flags != 0)
			{
				hbks().Add(ResourceStrings.dsku(8423351), new PdfNumber(Flags));
			}
			// Rebuilt so the collection is bound to the object hbkr() returns after
			// initialization.
			actions = new AnnotationActionCollection(hbkr());
		}

		internal static int GetFlags(PdfObject f)
		{
			return FloatingPointUtils.cvme(f.__n28c6ef506e0eb1206cc12626(), ResourceStrings.dsku(8423351), 0);
		}

		/// <summary>
		/// position is a mask, not a bit index. For example, with a stored value of 3, SetFlag(2,
		/// false) gives 3 &amp; ~2 = 1.
		/// </summary>
		internal void SetFlag(int position, bool val)
		{
			if (hbkr() != null)
			{
				int val2 = FloatingPointUtils.cvme(hbks(), ResourceStrings.dsku(8423351), 0);
				if (val)
				{
					hbks().SetEntry(ResourceStrings.dsku(8423351), new PdfNumber(val2 | position));
				}
				else
				{
					hbks().SetEntry(ResourceStrings.dsku(8423351), new PdfNumber(val2 & ~position));
				}
			}
			else
			{
				Flags = ((!val) ? (Flags & ~position) : (Flags | position));
			}
		}

		/// <summary>
		/// This method supports infrastructure and is not intended to be used directly from applications.
		/// </summary>
		/// <param name="key">Appearance state for named annotation</param>
		/// <param name="source">Annotation</param>
		/// <returns>The need appearance form.</returns>
		internal override XForm CreateNormalAppearance(string key, Annotation source)
		{
			AppearanceDictionary appearance = source.Appearance;
			IVisualElement appearanceEntry = null;
			if (hbks().ContainsKey(ResourceStrings.dsku(8973594)) && hbks()[ResourceStrings.dsku(8973594)].__n28c6ef506e0eb1206cc12626() != null && hbks()[ResourceStrings.dsku(8973594)].__n28c6ef506e0eb1206cc12626().ContainsKey(key))
			{
				appearanceEntry = hbks()[ResourceStrings.dsku(8973594)].__n28c6ef506e0eb1206cc12626()[key].__nd963eb93f6b70420ccb8d5bb();
			}
			if (appearanceEntry != null)
			{
				// A stream whose stored value differs from hbkr()'s current one is dropped from
				// the map. A stream with no value gets stamped with it.
				if (appearanceEntry.__n28c6ef506e0eb1206cc12626().ContainsKey(ResourceStrings.dsku(8434749)))
				{
					if (appearanceEntry.__n28c6ef506e0eb1206cc12626()[ResourceStrings.dsku(8434749)].__n8bdc779cbb4179eab0e20575().__n581ce17d8b0134fdc568f3f0() != hbkr().__n8aa9fcec6099feeeadd6ebd3())
					{
						hbks()[ResourceStrings.dsku(8973594)].__n28c6ef506e0eb1206cc12626().Remove(key);
					}
				}
				else
				{
					appearanceEntry.__n28c6ef506e0eb1206cc12626().SetEntry(ResourceStrings.dsku(8434749), new PdfNumber(hbkr().__n8aa9fcec6099feeeadd6ebd3()));
				}
			}
			XForm xForm = appearance[key];
			// A new form gets a default font resource and the same stamp, so it is treated as
			// current next time.
			if (xForm == null)
			{
				xForm = XForm.hkcf(hbkr());
				xForm.GetResources().Fonts.hion(ResourceStrings.dsku(9146410), ResourceStrings.dsku(9180073));
				appearance[key] = xForm;
				appearanceEntry = source.hbks()[ResourceStrings.dsku(8973594)].__n28c6ef506e0eb1206cc12626()[key].__nd963eb93f6b70420ccb8d5bb();
				appearanceEntry.__n28c6ef506e0eb1206cc12626().SetEntry(ResourceStrings.dsku(8434749), new PdfNumber(hbkr().__n8aa9fcec6099feeeadd6ebd3()));
			}
			Matrix matrix = Matrix.Rotation(Matrix.GetAngle(source.Characteristics.Rotate));
			Rectangle rectangle = new Rectangle(0.0, 0.0, source.Rect.Width, source.Rect.Height, fixOrientation: true);
			rectangle = matrix.Transform(rectangle);
			// Shifts the rotated box so its lower-left corner sits at 0,0. For a 100×50 field
			// rotated 90°, BBox becomes 50×100.
			matrix.E = 0.0 - rectangle.LLX;
			matrix.F = 0.0 - rectangle.LLY;
			xForm.Matrix = matrix;
			xForm.BBox = new Rectangle(0.0, 0.0, rectangle.Width, rectangle.Height, fixOrientation: true);
			// Every call starts from empty contents, so a reused form is redrawn rather than
			// appended to.
			ClearContents(xForm.Contents);
			return xForm;
		}

		/// <summary>
		/// This method supports infrastructure and is not intended to be used directly from applications.
		/// </summary>
		/// <param name="ops">Operators to add to form.</param>
		internal override void ClearContents(OperatorCollection ops)
		{
			ops.Clear();
		}

		/// <summary>
		/// This method supports infrastructure and is not intended to be used directly from applications.
		/// </summary>
		/// <param name="source">Annotation</param>
		internal override void DrawAppearance(Annotation source)
		{
			if (!hbke && __nc2dcf405066ea0208f14ce28())
			{
				XForm xForm = CreateNormalAppearance(ResourceStrings.dsku(9069549), source);
				// hcxv always runs in finally, even if building the stream throws.
				Document.hcxu();
				try
				{
					xForm.Contents.Add(__n164d4855bbacb29196631729(new Annotation.AppearanceStreamBuilder(ResourceStrings.dsku(9069549)), source));
				}
				finally
				{
					Document.hcxv();
				}
			}
		}

		internal override System.Drawing.Color GetBackgroundColor()
		{
			System.Drawing.Color result = System.Drawing.Color.Empty;
			// A missing Characteristics or a fully transparent background (alpha 0) yields
			// Color.Empty.
			if (Characteristics != null && Characteristics.Background.A != 0)
			{
				result = Characteristics.Background;
			}
			return result;
		}

		/// <summary>
		/// Gets the name of the checked state of the annotation.
		/// </summary>
		public string GetCheckedStateName()
		{
			if (this.States == null)
			{
				return string.Empty;
			}
			// Returns the first key, in States.Keys order, that lacks the excluded suffix.
			foreach (string key in this.States.Keys)
			{
				if (key.EndsWith(string.Format(ResourceStrings.dsku(8940936), ResourceStrings.dsku(8434715))))
				{
					continue;
				}
				// The text after the first '.'. A key without a dot is returned whole, because
				// IndexOf gives -1.
				string result = key.Substring(key.IndexOf('.') + 1);
				return result;
			}
			return string.Empty;
		}

		internal override FieldExportData __n64b9e0f4997e52ac89daac42(out FieldSerializationResult result, ExportFieldsOptions options)
		{
			FieldExportData exportData = base.__n64b9e0f4997e52ac89daac42(out result, options);
			// Values are exported only when their entries exist, so unset defaults are left out.
			if (hbks().ContainsKey(ResourceStrings.dsku(9069333)))
			{
				exportData.HighlightingMode = Highlighting;
			}
			if (hbks().ContainsKey(ResourceStrings.dsku(8423908)))
			{
				exportData.DefaultAppearance = DefaultAppearance.Text;
			}
			return exportData;
		}

		internal override FieldSerializationResult __ne2fc023c41dadb0e8110ee7a(FieldExportData exportFieldModel, FieldImportContext context)
		{
			FieldSerializationResult result = base.__ne2fc023c41dadb0e8110ee7a(exportFieldModel, context);
			HighlightingMode? highlightingMode = exportFieldModel.HighlightingMode;
			if (highlightingMode.HasValue)
			{
				HighlightingMode? value = exportFieldModel.HighlightingMode;
				Highlighting = value.Value;
			}
			if (exportFieldModel.DefaultAppearance != null)
			{
				hbks().SetEntry(ResourceStrings.dsku(8423908), new CosStringObject(hbks(), exportFieldModel.DefaultAppearance));
				// Goes through the setter so the text also reaches every kid and the font name is
				// resolved.
				DefaultAppearance = new DefaultAppearance(hbks());
			}
			return result;
		}

		/// <summary>
		/// Exports the annotation to JSON format and writes the result to the specified stream.
		/// </summary>
		/// <param name="stream">Stream to which the JSON is written.</param>
		/// <param name="options">Options for exporting the serialized fields to JSON.</param>
		/// <returns>The results of serializing.</returns>
		/// <exception cref="T:System.ArgumentNullException"><paramref name="stream" /> is null.</exception>
		/// <code lang="csharp">
		///         Document source = new Document(inputFile);
		///         foreach (WidgetAnnotation annotation in source.Form.Annotations)
		///         {
		///             annotation.ExportToJson(outputStream);
		///         }
		/// </code>
		public IEnumerable<FieldSerializationResult> ExportToJson(Stream stream, ExportFieldsToJsonOptions options = null)
		{
			if (stream == null)
			{
				throw new ArgumentNullException(ResourceStrings.dsku(8434705));
			}
			// A null options argument means the default export options are used.
			ExportFieldsToJsonOptions exportFieldsToJsonOptions = ((options != null) ? options : new ExportFieldsToJsonOptions());
			return FieldJsonExporter.fswt(stream, this, exportFieldsToJsonOptions);
		}

		/// <summary>
		/// Exports the annotation to JSON format and saves the result to the specified file.
		/// </summary>
		/// <param name="fileName">The path to the JSON file.</param>
		/// <param name="options">Options for exporting the serialized annotations to JSON.</param>
		/// <returns>The results of serializing.</returns>
		/// <exception cref="T:System.ArgumentNullException"><paramref name="fileName" /> is null.</exception>
		/// <code lang="csharp">
		///         Document source = new Document(inputFile);
		///         foreach (WidgetAnnotation annotation in source.Form.Annotations)
		///         {
		///             annotation.ExportToJson(outputFile);
		///         }
		/// </code>
		public IEnumerable<FieldSerializationResult> ExportToJson(string fileName, ExportFieldsToJsonOptions options = null)
		{
			using Stream stream = File.Create(fileName);
			ExportFieldsToJsonOptions exportFieldsToJsonOptions = ((options != null) ? options : new ExportFieldsToJsonOptions());
			return FieldJsonExporter.fswt(stream, this, exportFieldsToJsonOptions);
		}
	}
}
