/*
 * Provides form widget behaviour on top of the annotation's engine dictionary: field flag bits,
 * the activation action, highlighting, the parent field, the default appearance and appearance
 * stream generation. Most properties read and write the dictionary directly, and onActivated,
 * parentField and defaultAppearance are filled on first read and then cached. Flag changes made
 * while no engine object exists are held in fieldFlags, and Reinitialize later writes them into
 * the dictionary. UpdateAppearance asks CreateAppearanceForm for a cleared form aligned to the
 * rotation, then fills it while holding the document lock.
 */
namespace DraneZo.Annotations
{
	public partial class WidgetAnnotation : Annotation
	{
		/// <summary>
		/// Holds flag bits only while there is no engine object; once one exists, SetFieldFlag and
		/// the flag getters use the dictionary's flag entry instead.
		/// </summary>
		protected int fieldFlags = 0;

		private PdfAction onActivated;

		private AnnotationActionCollection actions;

		private DefaultAppearance defaultAppearance;

		private DraneZo.Forms.Field parentField;

		internal WidgetAnnotation(IFlowNode dict, Document doc)
			: base(dict, doc)
		{
			actions = new AnnotationActionCollection(GetEngineObject());
			if (fieldFlags != 0)
			{
				GetEngineDictionary().Add(StringTable5.Lookup(-844189567), (PdfObject)new PdfNumber((double)fieldFlags));
			}
		}

		public WidgetAnnotation(Document doc)
			: base(doc)
		{
			actions = new AnnotationActionCollection(GetEngineObject());
		}

		/// <summary>
		/// The getter reads the action from the dictionary only while the cache is empty. Setting
		/// null removes the entry, so a later read returns null.
		/// </summary>
		public PdfAction OnActivated
		{
			get
			{
				if (onActivated == null && GetEngineDictionary().Contains(StringTable5.Lookup(-844735328)))
				{
					onActivated = PdfAction.FromDictionary(GetEngineDictionary()[StringTable5.Lookup(-844735328)].ToDictionary());
				}
				return onActivated;
			}
			set
			{
				onActivated = value;
				if (value != null)
				{
					if (onActivated.GetEngineObject() == null)
					{
						onActivated.SetEngineObject(onActivated.GetEngineObject());
					}
					GetEngineDictionary().Set(StringTable5.Lookup(-844735328), (PdfObject)onActivated.GetEngineObject());
				}
				else
				{
					GetEngineDictionary().Remove(StringTable5.Lookup(-844735328));
				}
			}
		}

		public AnnotationActionCollection Actions
		{
			get
			{
				return actions;
			}
		}

		public HighlightingMode Highlighting
		{
			get
			{
				return HighlightingConverter.ToMode(PdfUtilities.ReadTextItem(GetEngineDictionary(), StringTable5.Lookup(-844882019)));
			}
			set
			{
				GetEngineDictionary().Set(StringTable5.Lookup(-844882019), (PdfObject)new PdfName(HighlightingConverter.ToName(value)));
			}
		}

		/// <summary>
		/// Built once from the dictionary entry and cached; SetParentField replaces the cached
		/// value, and the getter then never reads the dictionary again.
		/// </summary>
		public DraneZo.Forms.Field Parent
		{
			get
			{
				if (parentField == null)
				{
					DraneZo.Forms.Field field = DraneZo.Forms.Field.CreateField(GetEngineDictionary()[StringTable5.Lookup(-845035902)] as IFlowNode, ownerDocument) as DraneZo.Forms.Field;
					parentField = field;
				}
				return parentField;
			}
		}

		internal void SetParentField(DraneZo.Forms.Field field)
		{
			parentField = field;
		}

		/// <summary>
		/// Returns the resource key of a font already in the form's default resources whose
		/// resolved source has the same identifier, or registers the font and returns its new key.
		/// It returns null only when no default resources can be obtained or created.
		/// </summary>
		private string FindOrAddFontName(DraneZo.Text.Font font)
		{
			bool isSubset = font.IsSubset;
			string result = null;
			Resources resources = ownerDocument.Form.DefaultResources ?? ownerDocument.Form.CreateDefaultResources();
			if (resources != null)
			{
				string[] array = resources.Fonts.GetFontDictionary().Keys();
				DraneZo.Text.Font font2;
				foreach (string text in array)
				{
					font2 = resources.Fonts[text];
					if (font.ResolveSource().GetIdentifier() == font2.ResolveSource().GetIdentifier())
					{
						result = text;
						break;
					}
				}
				if (result == null)
				{
					// The font is added with IsSubset cleared, and the caller's setting is
					// restored right after the add.
					font.IsSubset = false;
					resources.Fonts.Add(font, out result);
					font.IsSubset = isSubset;
				}
			}
			return result;
		}

		public DefaultAppearance DefaultAppearance
		{
			get
			{
				// The lookup order is the widget's own entry, then the first element of the array
				// entry (dereferenced if it is a reference), then the dictionary behind the key
				// that Parent reads. If none of these yields a value, the object is built from the
				// widget dictionary itself.
				if (defaultAppearance == null)
				{
					if (GetEngineDictionary().Contains(StringTable5.Lookup(-844186240)))
					{
						defaultAppearance = new DefaultAppearance(GetEngineDictionary()[StringTable5.Lookup(-844186240)]);
					}
					else
					{
						// Because this is an if/else-if, the parent lookup is skipped whenever the
						// array key is present, even if its value is not an array or is empty.
						if (GetEngineDictionary().Contains(StringTable5.Lookup(-845035597)))
						{
							if (GetEngineDictionary()[StringTable5.Lookup(-845035597)].IsArray())
							{
								IItemList3 kids = GetEngineDictionary()[StringTable5.Lookup(-845035597)].ToArray();
								if (kids.Count() > 0)
								{
									PdfObject kid = kids[0];
									if (kid.IsReference())
									{
										kid = kid.ToReference().GetNext();
									}
									if (kid.IsDictionary() && kid.ToDictionary().Contains(StringTable5.Lookup(-844186240)))
									{
										defaultAppearance = new DefaultAppearance(kid.ToDictionary()[StringTable5.Lookup(-844186240)]);
									}
								}
							}
						}
						else if (GetEngineDictionary().Contains(StringTable5.Lookup(-845035902)))
						{
							PdfObject val = ((!GetEngineDictionary()[StringTable5.Lookup(-845035902)].IsReference()) ? GetEngineDictionary()[StringTable5.Lookup(-845035902)] : GetEngineDictionary()[StringTable5.Lookup(-845035902)].ToReference().GetNext());
							if (val.IsDictionary())
							{
								INamedNodeCollection parentDictionary = val.ToDictionary();
								if (parentDictionary.Contains(StringTable5.Lookup(-844186240)))
								{
									defaultAppearance = new DefaultAppearance(parentDictionary[StringTable5.Lookup(-844186240)]);
								}
							}
						}
						if (defaultAppearance == null)
						{
							defaultAppearance = new DefaultAppearance(GetEngineDictionary());
						}
					}
				}
				return defaultAppearance;
			}
			set
			{
				// A font given without a resource name is resolved through FindOrAddFontName
				// before the stream is built, so the stream can refer to it by key.
				if (value.FontName == null && value.Font != null)
				{
					value.FontName = FindOrAddFontName(value.Font);
				}
				PdfObject val = value.CreateAppearanceStream(GetEngineDictionary());
				GetEngineDictionary().Set(StringTable5.Lookup(-844186240), val);
				// Clearing the cache makes the next get rebuild the object from the value just
				// written, rather than returning the caller's instance.
				defaultAppearance = null;
				if (GetEngineDictionary().Contains(StringTable5.Lookup(-845035597)))
				{
					if (GetEngineDictionary()[StringTable5.Lookup(-845035597)].IsArray())
					{
						// The same value is copied into every element of the array entry, so each
						// element's own entry matches the widget.
						foreach (PdfObject val2 in GetEngineDictionary()[StringTable5.Lookup(-845035597)].ToArray())
						{
							INamedNodeCollection kidDictionary = ((!val2.IsReference()) ? val2.ToDictionary() : val2.ToReference().GetNext().ToDictionary());
							kidDictionary.Set(StringTable5.Lookup(-844186240), val);
						}
					}
				}
				InvalidateAppearance();
			}
		}

		/// <summary>
		/// ReadOnly, Required and Exportable use bits 1, 2 and 4 of the flags; Exportable is true
		/// when bit 4 is clear. For flags 5, ReadOnly is true, Required is false and Exportable is
		/// false.
		/// </summary>
		public bool ReadOnly
		{
			get
			{
				if (GetEngineObject() != null)
				{
					return (GetFieldFlags(GetEngineObject()) & 1) != 0;
				}
				return (fieldFlags & 1) != 0;
			}
			set
			{
				SetFieldFlag(1, value);
			}
		}

		public bool Required
		{
			get
			{
				if (GetEngineObject() != null)
				{
					return (GetFieldFlags(GetEngineObject()) & 2) != 0;
				}
				return (fieldFlags & 2) != 0;
			}
			set
			{
				SetFieldFlag(2, value);
			}
		}

		public bool Exportable
		{
			get
			{
				if (GetEngineObject() != null)
				{
					return (GetFieldFlags(GetEngineObject()) & 4) == 0;
				}
				return (fieldFlags & 4) == 0;
			}
			set
			{
				SetFieldFlag(4, !value);
			}
		}

		public override AnnotationType AnnotationType
		{
			get
			{
				return AnnotationType.Widget;
			}
		}

		/// <summary>
		/// Returns true only when this widget is a SignatureField whose signature has infos and at
		/// least one info's field type text equals StringKeys.FirstKey.
		/// </summary>
		internal bool HasSignatureMark()
		{
			DraneZo.Forms.SignatureField signatureField = this as DraneZo.Forms.SignatureField;
			if (signatureField == null || signatureField.Signature == null || signatureField.Signature.GetSignatureInfos() == null)
			{
				return false;
			}
			foreach (SignatureInfo2 item in signatureField.Signature.GetSignatureInfos())
			{
				if (item.GetFieldType().ToString() == StringKeys.FirstKey)
				{
					return true;
				}
			}
			return false;
		}

		public override void Accept(AnnotationSelector visitor)
		{
			visitor.Visit(this);
		}

		/// <summary>
		/// Runs the base setup again, writes a name entry and any flags gathered in fieldFlags,
		/// then rebuilds actions so it is bound to the new engine object.
		/// </summary>
		internal override void Reinitialize(INodeContainer container, Rectangle rect)
		{
			base.InitializeCore(container, rect);
			GetEngineDictionary().Add(StringTable5.Lookup(-845039016), (PdfObject)new PdfName(StringTable5.Lookup(-844187793)));
			if (fieldFlags != 0)
			{
				GetEngineDictionary().Add(StringTable5.Lookup(-844189567), (PdfObject)new PdfNumber((double)fieldFlags));
			}
			actions = new AnnotationActionCollection(GetEngineObject());
		}

		internal static int GetFieldFlags(PdfObject engineObject)
		{
			return PdfUtilities.ReadIntItem(engineObject.ToDictionary(), StringTable5.Lookup(-844189567), 0);
		}

		/// <summary>
		/// Sets or clears one bit of the flags. For stored flags 5, SetFieldFlag(2, true) gives 7
		/// and SetFieldFlag(1, false) gives 4. With no engine object, the change goes to fieldFlags
		/// only.
		/// </summary>
		internal void SetFieldFlag(int flag, bool enabled)
		{
			if (GetEngineObject() != null)
			{
				int num = PdfUtilities.ReadIntItem(GetEngineDictionary(), StringTable5.Lookup(-844189567), 0);
				GetEngineDictionary().Set(StringTable5.Lookup(-844189567), (PdfObject)(enabled ? new PdfNumber((double)(num | flag)) : new PdfNumber((double)(num & ~flag))));
			}
			else
			{
				fieldFlags = (enabled ? (fieldFlags | flag) : (fieldFlags & ~flag));
			}
		}

		internal override XForm CreateAppearanceForm(string stateName, Annotation annotation)
		{
			AppearanceDictionary appearance = annotation.Appearance;
			IFlowNode val = null;
			if (GetEngineDictionary().Contains(StringTable5.Lookup(-844715414)))
			{
				if (GetEngineDictionary()[StringTable5.Lookup(-844715414)].ToDictionary() != null && GetEngineDictionary()[StringTable5.Lookup(-844715414)].ToDictionary().Contains(stateName))
				{
					val = GetEngineDictionary()[StringTable5.Lookup(-844715414)].ToDictionary()[stateName].ToReference();
				}
			}
			// An existing state stream records the engine object's depth. If the recorded number
			// differs, the state entry is removed; if it is missing, the current depth is stamped
			// on it.
			if (val != null)
			{
				if (val.ToDictionary().Contains(StringTable5.Lookup(-844176925)))
				{
					if (val.ToDictionary()[StringTable5.Lookup(-844176925)].ToNumber().ToInt32() != GetEngineObject().GetDepth())
					{
						GetEngineDictionary()[StringTable5.Lookup(-844715414)].ToDictionary().Remove(stateName);
					}
				}
				else
				{
					val.ToDictionary().Set(StringTable5.Lookup(-844176925), (PdfObject)new PdfNumber((double)GetEngineObject().GetDepth()));
				}
			}
			XForm xForm = appearance[stateName];
			// When no form exists for the state, a new one is created with a font resource added
			// by name, stored in the appearance, and stamped with the current depth.
			if (xForm == null)
			{
				xForm = XForm.CreateNew((INodeContainer)GetEngineObject());
				xForm.GetResources().Fonts.AddByName(StringTable5.Lookup(-844769447), StringTable5.Lookup(-844999423));
				appearance[stateName] = xForm;
				val = annotation.GetEngineDictionary()[StringTable5.Lookup(-844715414)].ToDictionary()[stateName].ToReference();
				val.ToDictionary().Set(StringTable5.Lookup(-844176925), (PdfObject)new PdfNumber((double)GetEngineObject().GetDepth()));
			}
			// The annotation's size is rotated, and the translation is set to the negated
			// lower-left corner so that the rotated box starts at the origin. For a 100 by 20
			// annotation turned a quarter turn, the BBox becomes 20 by 100.
			Matrix val2 = Matrix.Rotation(Matrix.GetAngle(annotation.Characteristics.Rotate));
			Rectangle r = new Rectangle(0.0, 0.0, annotation.Rect.Width, annotation.Rect.Height, normalize: true);
			r = val2.Transform(r);
			val2.E = 0.0 - r.LowerLeftX;
			val2.F = 0.0 - r.LowerLeftY;
			xForm.Matrix = val2;
			xForm.BBox = new Rectangle(0.0, 0.0, r.Width, r.Height, normalize: true);
			// The form's existing operators are removed, so the caller always starts drawing into
			// an empty form.
			ClearContents(xForm.Contents);
			return xForm;
		}

		internal override void ClearContents(OperatorCollection contents)
		{
			contents.Clear();
		}

		internal override void UpdateAppearance(Annotation annotation)
		{
			if (!suppressAppearanceUpdate && CanGenerateAppearance())
			{
				XForm xForm = CreateAppearanceForm(StringTable5.Lookup(-844883899), annotation);
				// EndLock runs in finally, so the document lock is released even if building the
				// operators throws.
				Document.BeginLock();
				try
				{
					xForm.Contents.Add(CreateAppearanceOperators(new AppearanceContext(StringTable5.Lookup(-844883899)), annotation));
				}
				finally
				{
					Document.EndLock();
				}
			}
		}

		internal override System.Drawing.Color GetBackgroundColor()
		{
			System.Drawing.Color result = System.Drawing.Color.Empty;
			// A background with alpha 0 is treated as no background, so Color.Empty is returned.
			if (Characteristics != null && Characteristics.Background.A != 0)
			{
				result = Characteristics.Background;
			}
			return result;
		}

		/// <summary>
		/// Returns the first state key that does not end with the formatted suffix, with everything
		/// up to and including its first '.' removed. A key with no '.' is returned whole, because
		/// IndexOf gives -1. The result is empty when States is null or every key ends with the
		/// suffix.
		/// </summary>
		public string GetCheckedStateName()
		{
			if (States == null)
			{
				return string.Empty;
			}
			foreach (string key in States.Keys)
			{
				if (!key.EndsWith(string.Format(StringTable5.Lookup(-844748131), StringTable5.Lookup(-844176903))))
				{
					return key.Substring(key.IndexOf('.') + 1);
				}
			}
			return string.Empty;
		}
	}
}
