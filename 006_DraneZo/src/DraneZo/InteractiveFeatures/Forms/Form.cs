/*
 * Manages a PDF document's interactive form (the AcroForm dictionary) as a 1-based collection of
 * top-level fields. The raw field entries read from the AcroForm Fields array are held in one list
 * and turned into Field objects only when indexed or enumerated; each converted object replaces
 * its raw entry in that list. A name-keyed cache speeds up lookup of dotted names such as "a.b".
 * Adding or deleting a field edits the AcroForm Fields array, the page Annots arrays and the list
 * together. When XFA data is present, the form is classed as static or dynamic, and it can be
 * changed by rendering the dynamic layout into pages or by removing the XFA entry.
 */
using DraneZo.Exceptions;
using DraneZo.InteractiveFeatures.Annotations;
using DorroNix;
using PdfConversion;
using PdfModel;
using ns5;
using ns50;
using ns60;
using ns62;
using PdfText;
using PdfFonts;
using System;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Text;
using System.Xml;

namespace DraneZo.InteractiveFeatures.Forms
{
	public sealed class Form : ICollection, IEnumerable
	{
		/// <summary>
		/// Returned by SyncRoot. No member of this class locks on it.
		/// </summary>
		private readonly object syncRoot = new object();

		/// <summary>
		/// Null until the AcroForm has a DR entry (read in the constructor) or until
		/// EnsureResources or CreateResources builds one.
		/// </summary>
		private Resources defaultResources;

		/// <summary>
		/// Parsed lazily from the AcroForm DA entry by the DefaultAppearance getter. The setter
		/// sets it back to null so the next read parses it again.
		/// </summary>
		private DefaultAppearance defaultAppearance;

		private object appearanceLock = new object();

		internal Document OwnerDocument;

		internal XFA XfaData;

		/// <summary>
		/// Top-level field entries. Each starts as a raw PDF value and is swapped in place for a
		/// WidgetAnnotation or Field the first time GetFieldAt or FieldEnumerator.Current reaches
		/// it. The enumerator is given this same list, so enumerating also changes it.
		/// </summary>
		private IList fieldEntries = new ArrayList();

		/// <summary>
		/// Maps partial names, and the head parts of dotted names, to fields. FindWidget ignores an
		/// entry whose field has since been renamed.
		/// </summary>
		private Hashtable fieldCache = new Hashtable();

		/// <summary>
		/// Makes sure an AcroForm dictionary with a Fields array exists. A missing AcroForm is
		/// created as a new indirect object in the catalog. Fields may be stored directly as an
		/// array or through a reference to one, and both forms are accepted. If neither is found,
		/// an empty array is added.
		/// </summary>
		private void EnsureAcroForm()
		{
			IPdfDictionary acroForm = OwnerDocument.interface101_0.imethod_1().imethod_47();
			if (acroForm == null)
			{
				acroForm = new PdfDictionary(OwnerDocument.interface101_0.imethod_1());
				IAnnotationDictionary value = PdfObjectFactory.smethod_14(OwnerDocument.interface101_0.imethod_1(), OwnerDocument.interface101_0.imethod_1().imethod_28().imethod_10(), 0, acroForm);
				OwnerDocument.interface101_0.imethod_1().imethod_18().imethod_50("AcroForm", value);
			}
			IPdfValue fieldsEntry = OwnerDocument.interface101_0.imethod_1().imethod_47()["Fields"];
			IPdfArray fieldArray = null;
			if (fieldsEntry != null)
			{
				if (fieldsEntry.imethod_8())
				{
					fieldArray = (fieldsEntry as IPdfArray);
				}
				if (fieldsEntry.imethod_11())
				{
					fieldArray = ((fieldsEntry.imethod_22().imethod_0() as IPdfValue).imethod_19() as IPdfArray);
				}
			}
			if (fieldArray == null)
			{
				fieldArray = new PdfArray(OwnerDocument.interface101_0.imethod_1());
				acroForm.imethod_50("Fields", fieldArray);
			}
		}

		/// <summary>
		/// Runs only while defaultResources is null, so it can be called repeatedly. It adds a DR
		/// dictionary with an empty Font subdictionary when the AcroForm lacks one, loads it, and
		/// registers "Helv" against "Helvetica" through Fonts.method_3.
		/// </summary>
		internal void EnsureResources()
		{
			if (defaultResources == null)
			{
				EnsureAcroForm();
				if (!OwnerDocument.interface101_0.imethod_1().imethod_47().imethod_47("DR"))
				{
					IPdfDictionary resourceDictionary = new PdfDictionary(OwnerDocument.interface101_0.imethod_1());
					IPdfDictionary value = new PdfDictionary(OwnerDocument.interface101_0.imethod_1());
					resourceDictionary.imethod_50("Font", value);
					OwnerDocument.interface101_0.imethod_1().imethod_47().imethod_50("DR", resourceDictionary);
				}
				defaultResources = Resources.smethod_2(this);
				defaultResources.Fonts.method_3("Helv", "Helvetica");
			}
		}

		public bool IsSynchronized
		{
			get
			{
				return false;
			}
		}

		public object SyncRoot
		{
			get
			{
				return syncRoot;
			}
		}

		/// <summary>
		/// Counts only top-level entries of the Fields array. Children of hierarchical fields are
		/// not counted; the Fields property flattens to leaf fields instead.
		/// </summary>
		public int Count
		{
			get
			{
				return fieldEntries.Count;
			}
		}

		public Resources DefaultResources
		{
			get
			{
				return defaultResources;
			}
		}

		/// <summary>
		/// Double-checked locking: the null test is repeated inside the lock so that two threads
		/// cannot both parse DA. With no DA entry, a default DefaultAppearance is built.
		/// </summary>
		public DefaultAppearance DefaultAppearance
		{
			get
			{
				if (defaultAppearance == null)
				{
					lock (appearanceLock)
					{
						if (defaultAppearance == null)
						{
							if (OwnerDocument.interface101_0.imethod_1().imethod_47().imethod_18().imethod_47("DA"))
							{
								defaultAppearance = new DefaultAppearance(OwnerDocument.interface101_0.imethod_1().imethod_47().imethod_18()["DA"]);
							}
							else
							{
								defaultAppearance = new DefaultAppearance();
							}
						}
					}
				}
				return defaultAppearance;
			}
			set
			{
				// Writes the value straight into the AcroForm DA entry and clears the cached
				// object, so the getter re-reads what was written.
				OwnerDocument.interface101_0.imethod_1().imethod_47().imethod_18().imethod_46("DA", value.ToPdfObject(OwnerDocument.interface101_0.imethod_1().imethod_47()));
				defaultAppearance = null;
			}
		}

		public XFA XFA
		{
			get
			{
				return XfaData;
			}
		}

		/// <summary>
		/// Imports a deep copy of node into a new XmlDocument and saves it to stream. The caller
		/// must rewind the stream before reading it.
		/// </summary>
		private void SaveNode(XmlNode node, Stream stream)
		{
			XmlDocument xmlDocument = new XmlDocument();
			XmlDeclaration declaration = xmlDocument.CreateXmlDeclaration("1.0", null, null);
			declaration.Encoding = "UTF-8";
			declaration.Standalone = "yes";
			XmlNode imported = xmlDocument.ImportNode(node, true);
			xmlDocument.AppendChild(imported);
			xmlDocument.Save(stream);
		}

		/// <summary>
		/// Turns a dynamic XFA form into ordinary pages. It returns without doing anything unless
		/// XFA data exists, the config's acrobat7/dynamicRender text contains "required" or
		/// "forbidden", and the catalog NeedsRendering flag is true. It then clears that flag, lays
		/// out the template and datasets at the first page's MediaBox size, deletes every page, and
		/// rebuilds the pages from the laid-out blocks.
		/// </summary>
		private void RenderDynamicForm()
		{
			if (!HasXfa())
			{
				return;
			}
			XmlNode config = XFA.Config;
			if (config == null || XFA.Config == null || XFA.Config.OwnerDocument == null)
			{
				return;
			}
			XmlNamespaceManager namespaceManager = new XmlNamespaceManager(XFA.Config.OwnerDocument.NameTable);
			namespaceManager.AddNamespace("cfg", XFA.Config.NamespaceURI);
			// Read before any pages are deleted, so the layout size comes from the original first
			// page.
			Page firstPage = OwnerDocument.Pages[1];
			XmlNode dynamicRender = config.SelectSingleNode("cfg:acrobat/cfg:acrobat7/cfg:dynamicRender", namespaceManager);
			if (dynamicRender == null || (dynamicRender.InnerText.IndexOf("required") == -1 && dynamicRender.InnerText.IndexOf("forbidden") == -1))
			{
				return;
			}
			IPdfDictionary catalog = OwnerDocument.interface101_0.imethod_1().imethod_18();
			if (!catalog.imethod_47("NeedsRendering"))
			{
				return;
			}
			IPdfBooleanValue needsRendering = catalog.imethod_43("NeedsRendering").imethod_21();
			if (!needsRendering.imethod_27())
			{
				return;
			}
			Stream templateStream = new MemoryStream();
			Stream datasetsStream = new MemoryStream();
			SaveNode(XFA.Template, templateStream);
			SaveNode(XFA.Datasets, datasetsStream);
			templateStream.Seek(0L, SeekOrigin.Begin);
			datasetsStream.Seek(0L, SeekOrigin.Begin);
			catalog.imethod_46("NeedsRendering", new PdfBoolean(false));
			ArrayList blocks = XfaPageRenderer.smethod_0(templateStream, datasetsStream, new System.Drawing.SizeF((float)firstPage.MediaBox.Width, (float)firstPage.MediaBox.Height));
			// Deletes from the last page down to page 1, so the index of each page still to be
			// deleted stays valid.
			for (int pageIndex = OwnerDocument.Pages.Count; pageIndex > 0; pageIndex--)
			{
				OwnerDocument.Pages.Delete(pageIndex);
			}
			XFA savedXfa = XfaData;
			try
			{
				// XfaData is null while the new pages are built and is restored in finally even if
				// building throws.
				XfaData = null;
				PageBuilder builder = new PageBuilder(OwnerDocument);
				builder.method_8(true);
				foreach (ContentBlock source in blocks)
				{
					ContentBlock block = new ContentBlock(source.method_9(), source.method_10());
					ContentStream contentStream = new ContentStream();
					// The matrix (1,0,0,-1,0,h) flips the y axis, so block coordinates measured
					// down from the top map onto PDF space measured up from the bottom. For a
					// block of height 792, a point at y = 100 lands at 692.
					contentStream.method_8(new TransformMatrix(1f, 0f, 0f, -1f, 0f, source.method_10()));
					block.method_4(contentStream);
					for (int i = 0; i < source.method_7(); i++)
					{
						contentStream.method_4(source[i]);
					}
					builder.method_0(block);
				}
				builder.method_1();
			}
			finally
			{
				XfaData = savedXfa;
			}
		}

		/// <summary>
		/// Deletes the AcroForm XFA entry. When that entry is an array, it first takes out each
		/// element from the front. An element that is a reference to an indirect object is also
		/// removed from that object's container and passed to method_4 once imethod_9().method_0
		/// reports a value of at most 1 for its id.
		/// </summary>
		private void RemoveXfa()
		{
			IPdfValue xfaEntry = OwnerDocument.interface101_0.imethod_1().imethod_47()["XFA"];
			if (xfaEntry.imethod_8())
			{
				while (xfaEntry.imethod_19().imethod_39() > 0)
				{
					IAnnotationDictionary part = xfaEntry.imethod_19()[0].imethod_22();
					if (part != null)
					{
						OwnerDocument.interface101_0.imethod_9().method_0(part.imethod_43());
						xfaEntry.imethod_19().imethod_44(0);
						if (OwnerDocument.interface101_0.imethod_9().method_0(part.imethod_43()) <= 1)
						{
							part.imethod_28().imethod_3(part);
							OwnerDocument.interface101_0.imethod_9().method_4(part.imethod_43());
						}
					}
					else
					{
						xfaEntry.imethod_19().imethod_44(0);
					}
				}
			}
			OwnerDocument.interface101_0.imethod_1().imethod_47().imethod_51("XFA");
		}

		/// <summary>
		/// XFA with an XDP part and no AcroForm fields is Dynamic; XFA with fields is Static;
		/// anything else, including a form with no AcroForm, is Standard.
		/// </summary>
		public FormType Type
		{
			get
			{
				if (XfaData != null && XfaData.XDP != null)
				{
					if (Count == 0)
					{
						return FormType.Dynamic;
					}
					return FormType.Static;
				}
				return FormType.Standard;
			}
			set
			{
				// Allowed changes: Dynamic to Standard (render, then drop XFA), Static to Standard
				// (drop XFA), and Dynamic to Static (render only). Setting the current type again
				// does nothing. Standard to Static throws, as do Static to Dynamic and Standard to
				// Dynamic.
				switch (value)
				{
				case FormType.Standard:
					if (Type == FormType.Standard)
					{
						return;
					}
					if (Type == FormType.Dynamic)
					{
						RenderDynamicForm();
					}
					RemoveXfa();
					break;
				case FormType.Static:
					if (Type == FormType.Dynamic)
					{
						RenderDynamicForm();
						return;
					}
					if (Type == FormType.Standard)
					{
						throw new InvalidFormTypeOperationException("The 'static' form can't be converted into 'standard'");
					}
					break;
				case FormType.Dynamic:
					if (Type == FormType.Dynamic)
					{
						return;
					}
					if (Type == FormType.Static)
					{
						throw new InvalidFormTypeOperationException("The 'static' form can't be converted into 'dynamic'");
					}
					if (Type == FormType.Standard)
					{
						throw new InvalidFormTypeOperationException("The 'standard' form can't be converted into 'dynamic'");
					}
					break;
				}
			}
		}

		/// <summary>
		/// Replaces the field list and the name cache with empty ones, so every earlier conversion
		/// and cached lookup is forgotten.
		/// </summary>
		internal void InitializeCollections()
		{
			fieldEntries = new ArrayList();
			fieldCache = new Hashtable();
		}

		/// <summary>
		/// Reads the top-level Fields entries as raw values without converting them. XfaData is
		/// created whenever an AcroForm exists, even if it has no XFA entry; HasXfa checks for the
		/// entry separately.
		/// </summary>
		internal Form(Document document)
		{
			OwnerDocument = document;
			if (OwnerDocument.interface101_0.imethod_1().imethod_47() != null)
			{
				if (OwnerDocument.interface101_0.imethod_1().imethod_47().imethod_47("Fields") && !OwnerDocument.interface101_0.imethod_1().imethod_47()["Fields"].imethod_10())
				{
					IPdfArray fieldArray = OwnerDocument.interface101_0.imethod_1().imethod_47()["Fields"].imethod_19();
					if (fieldArray != null && fieldArray.imethod_39() > 0)
					{
						foreach (IPdfValue entry in fieldArray)
						{
							fieldEntries.Add(entry);
						}
					}
				}
				if (OwnerDocument.interface101_0.imethod_1().imethod_47().imethod_47("DR"))
				{
					defaultResources = Resources.smethod_2(this);
				}
				XfaData = new XFA(document);
			}
		}

		/// <summary>
		/// Accepts only object[] or Field[]. It enumerates the form, which converts raw entries
		/// into Field objects, and writes them starting at index.
		/// </summary>
		public void CopyTo(Array array, int index)
		{
			if (array.GetType() != typeof(object[]) && array.GetType() != typeof(Field[]))
			{
				throw new ArgumentException("Array can be only Object[] or Field[].");
			}
			foreach (Field item in this)
			{
				array.SetValue(item, index++);
			}
			Document.smethod_6(array);
		}

		/// <summary>
		/// The enumerator shares fieldEntries and swaps the converted fields into it.
		/// </summary>
		public IEnumerator GetEnumerator()
		{
			return new FieldEnumerator(OwnerDocument, fieldEntries);
		}

		/// <summary>
		/// Document.smethod_5 is called with the cache before the dotted-name search in FindField
		/// runs.
		/// </summary>
		internal WidgetAnnotation GetWidget(string name)
		{
			Document.smethod_5(fieldCache);
			return FindField(name, fieldCache, this);
		}

		/// <summary>
		/// Takes a 1-based index: index 1 reads fieldEntries[0]. On first access the raw entry is
		/// turned into a field, cached under its partial name when it has one, and stored back in
		/// its slot, so later calls return the same object.
		/// </summary>
		private WidgetAnnotation GetFieldAt(int index)
		{
			if (index > 0 && index <= Count)
			{
				Document.smethod_4(index);
				WidgetAnnotation widgetAnnotation = fieldEntries[index - 1] as WidgetAnnotation;
				if (widgetAnnotation == null)
				{
					widgetAnnotation = Field.CreateField(fieldEntries[index - 1] as IAnnotationDictionary, OwnerDocument);
					Field field = widgetAnnotation as Field;
					if (field != null && field.PartialName != null)
					{
						fieldCache[field.PartialName] = widgetAnnotation;
					}
					fieldEntries[index - 1] = widgetAnnotation;
				}
				return widgetAnnotation;
			}
			throw new IndexOutOfRangeException("Invalid index: index should be in the range [1..n] where n equals to the fields count.");
		}

		public void Add(Field field, int pageNumber)
		{
			Add(field, null, pageNumber);
		}

		/// <summary>
		/// Uses the field's own PageIndex as the target page.
		/// </summary>
		public void Add(Field field)
		{
			Add(field, null, field.PageIndex);
		}

		/// <summary>
		/// A radio button option is only taken off the page Annots arrays. Every other field is
		/// found by its full name and removed from the AcroForm Fields array as well.
		/// </summary>
		public void Delete(Field field)
		{
			if (field is RadioButtonOptionField)
			{
				RemoveFieldFromPages(field);
			}
			else
			{
				Delete(field.FullName);
			}
		}

		/// <summary>
		/// ResolveField removes the field from the Fields array, the cache and the list. Only after
		/// that is it taken off the page annotations. An unknown name throws.
		/// </summary>
		public void Delete(string fieldName)
		{
			EnsureAcroForm();
			Field field = ResolveField(fieldName);
			if (field == null)
			{
				throw new Exception("Field not found");
			}
			RemoveFieldFromPages(field);
		}

		/// <summary>
		/// Calls Flatten on each top-level field in enumeration order.
		/// </summary>
		public void Flatten()
		{
			foreach (Field item in this)
			{
				item.Flatten();
			}
		}

		/// <summary>
		/// Throws ArgumentException rather than returning null when no field matches.
		/// </summary>
		public WidgetAnnotation this[string name]
		{
			get
			{
				WidgetAnnotation widgetAnnotation = GetWidget(name);
				if (widgetAnnotation == null)
				{
					throw new ArgumentException("Form field not found : " + name);
				}
				return widgetAnnotation;
			}
		}

		public WidgetAnnotation this[int index]
		{
			get
			{
				return GetFieldAt(index);
			}
		}

		/// <summary>
		/// Tries the cache first. If that fails, it scans top-level fields for an exact
		/// partial-name match and caches the first one found. It returns null if nothing matches.
		/// </summary>
		internal Field FindFieldByName(string name)
		{
			Field field = FindWidget(fieldCache, name) as Field;
			if (field == null)
			{
				foreach (Field candidate in this)
				{
					if (candidate.PartialName == name)
					{
						fieldCache[name] = candidate;
						field = candidate;
						break;
					}
				}
			}
			return field;
		}

		/// <summary>
		/// Finds and detaches a field by name. The name is split at its first dot; "address.city"
		/// gives head "address" and rest "city". Lookup tries the head, then the whole name, then
		/// the rest. A match by whole name or by rest leaves nothing below it, so the field itself
		/// is removed from the Fields array, the cache and fieldEntries. A head match with a
		/// remainder passes the remainder to the parent's RemoveFieldByName.
		/// </summary>
		internal Field ResolveField(string name)
		{
			string text = name;
			string text2 = "";
			int num = name.IndexOf('.');
			if (num != -1)
			{
				text = name.Substring(0, num);
				text2 = name.Substring(num + 1, name.Length - num - 1);
			}
			Field field = FindFieldByName(text);
			if (field == null)
			{
				field = FindFieldByName(name);
				if (field != null)
				{
					text = name;
					text2 = "";
				}
				if (field == null)
				{
					field = FindFieldByName(text2);
					if (field != null)
					{
						text = text2;
						text2 = "";
					}
				}
			}
			Field result = null;
			if (field != null)
			{
				if (text2 == "")
				{
					if (OwnerDocument.interface101_0.imethod_1().imethod_47()["Fields"].imethod_19() != null)
					{
						IPdfArray fieldArray = OwnerDocument.interface101_0.imethod_1().imethod_47()["Fields"].imethod_19();
						fieldArray.imethod_43(field.GetEngineObject());
						result = field;
						fieldCache.Remove(text);
						// The list may hold either the Field wrapper or its raw PDF object,
						// depending on whether it was converted, so both are checked.
						if (fieldEntries.Contains(field))
						{
							fieldEntries.Remove(field);
						}
						if (fieldEntries.Contains(field.GetEngineObject()))
						{
							fieldEntries.Remove(field.GetEngineObject());
						}
					}
					else
					{
						throw new ApplicationException("Document has invalid structure: Fields entry in AcroForm must be array, but isn't.");
					}
				}
				else
				{
					result = field.RemoveFieldByName(text2);
				}
			}
			return result;
		}

		/// <summary>
		/// A cache hit is thrown away when the cached Field's PartialName no longer equals the key,
		/// for example after a rename. Non-Field widgets are returned without this check.
		/// </summary>
		internal static WidgetAnnotation FindWidget(Hashtable cache, string name)
		{
			WidgetAnnotation widgetAnnotation = null;
			if (cache.Contains(name))
			{
				widgetAnnotation = (cache[name] as WidgetAnnotation);
				if (widgetAnnotation is Field && (widgetAnnotation as Field).PartialName != name)
				{
					widgetAnnotation = null;
				}
			}
			return widgetAnnotation;
		}

		/// <summary>
		/// Always appends a counter starting at 1, even when the base name itself is free. An empty
		/// or null base becomes "field_". With "Text1" already taken, "Text" gives "Text2".
		/// </summary>
		private string GenerateUniqueName(string baseName)
		{
			int num = 0;
			bool flag = false;
			if (baseName == null || baseName == "")
			{
				baseName = "field_";
			}
			do
			{
				num++;
				flag = false;
				foreach (Field field in this)
				{
					if (field.PartialName == baseName + num)
					{
						flag = true;
						break;
					}
				}
			}
			while (flag);
			return baseName + num;
		}

		/// <summary>
		/// Removes only trailing backslashes: "a\\" becomes "a", and "a\b" is left as it is.
		/// </summary>
		private static string TrimTrailingBackslashes(string name)
		{
			while (name.Length > 0 && name[name.Length - 1] == '\\')
			{
				name = name.Remove(name.Length - 1, 1);
			}
			return name;
		}

		/// <summary>
		/// The first field stored under a name stays in the cache. A later, different field with
		/// the same name is linked to it through LinkField instead of replacing it.
		/// </summary>
		private static void RegisterField(Hashtable cache, string name, Field field)
		{
			if (cache.ContainsKey(name))
			{
				Field existing = cache[name] as Field;
				if (existing != field)
				{
					existing.LinkField(field);
				}
			}
			else
			{
				cache[name] = field;
			}
		}

		/// <summary>
		/// Resolves a dotted name. A cached head field is indexed by the rest, which may be "".
		/// Next the cache is tried for the whole name. After that every named field is scanned and
		/// registered under its partial name. A field matches when its name equals the head,
		/// ignoring trailing backslashes, or equals the whole name. Fields whose names start with
		/// "#" are searched for the whole name. The first match wins, but the scan goes on so that
		/// every field is registered.
		/// </summary>
		internal static WidgetAnnotation FindField(string name, Hashtable cache, ICollection fields)
		{
			string head = name;
			string rest = "";
			int num = name.IndexOf('.');
			if (num != -1)
			{
				head = name.Substring(0, num);
				rest = name.Substring(num + 1, name.Length - num - 1);
			}
			WidgetAnnotation widgetAnnotation = FindWidget(cache, head);
			if (widgetAnnotation != null && widgetAnnotation is Field)
			{
				return (widgetAnnotation as Field)[rest];
			}
			widgetAnnotation = FindWidget(cache, name);
			if (widgetAnnotation != null)
			{
				return widgetAnnotation;
			}
			Field result = null;
			foreach (Field candidate in fields)
			{
				if (candidate.PartialName == null)
				{
					continue;
				}
				RegisterField(cache, candidate.PartialName, candidate);
				if (TrimTrailingBackslashes(candidate.PartialName) == TrimTrailingBackslashes(head))
				{
					RegisterField(cache, head, candidate);
					if (result == null)
					{
						result = candidate[rest] as Field;
					}
				}
				else if (candidate.PartialName == name)
				{
					RegisterField(cache, name, candidate);
					if (result == null)
					{
						result = candidate;
					}
				}
				else if (candidate.PartialName.StartsWith("#"))
				{
					Field nested = candidate[name] as Field;
					if (nested != null && result == null)
					{
						result = nested;
					}
				}
			}
			return result;
		}

		/// <summary>
		/// Places a field on a 1-based page and returns the field that was actually added. This can
		/// be a clone, so callers must use the return value. It also makes the partial name unique,
		/// adds the widget to the page Annots, adds the field to the Fields array, and sets
		/// SigFlags to 1 for the first signature field.
		/// </summary>
		public Field Add(Field field, string partialName, int pageNumber)
		{
			if (pageNumber > 0 && pageNumber <= OwnerDocument.interface101_0.imethod_2().imethod_51().imethod_39())
			{
				EnsureAcroForm();
				if (OwnerDocument.interface101_0.imethod_1().imethod_47()["Fields"].imethod_19() != null)
				{
					Page page = OwnerDocument.Pages[pageNumber];
					// A field that belongs to another page, or to none, is cloned first so the
					// original keeps its own page link. The clone's P, and P on each radio kid,
					// point to the target page, and each radio kid goes into that page's Annots.
					if (!page.Equals(field.GetPage2()))
					{
						field = CloneField(field);
						field.GetEngineDictionary().imethod_46("P", page.interface31_0 as IAnnotationDictionary);
						if (field is RadioButtonField)
						{
							foreach (WidgetAnnotation item in field)
							{
								item.GetEngineDictionary().imethod_46("P", page.interface31_0 as IAnnotationDictionary);
								if (page.interface31_0.imethod_45().imethod_10() == null)
								{
									page.interface31_0.imethod_45().imethod_11(new PdfArray(page.interface31_0));
								}
								page.interface31_0.imethod_45().imethod_10().imethod_40(item.GetEngineObject());
							}
						}
					}
					field.SetPage(new Page(page.interface31_0));
					if (partialName != null)
					{
						field.PartialName = partialName;
					}
					// The name is replaced when it is empty, null, or already found by GetWidget.
					// GenerateUniqueName then adds a numeric suffix.
					if (field.PartialName == "" || field.PartialName == null || GetWidget(field.PartialName) != null)
					{
						field.PartialName = GenerateUniqueName(field.PartialName);
					}
					IAnnotationDictionary fieldInDictionary = field.GetEngineObject();
					if (page.interface31_0.imethod_45().imethod_10() == null)
					{
						page.interface31_0.imethod_45().imethod_11(new PdfArray(page.interface31_0));
					}
					page.interface31_0.imethod_45().imethod_10().imethod_40(fieldInDictionary);
					AddToFieldList(field);
					if (field is SignatureField && !OwnerDocument.interface101_0.imethod_1().imethod_47().imethod_47("SigFlags"))
					{
						OwnerDocument.interface101_0.imethod_1().imethod_47().imethod_46("SigFlags", new PdfNumber(1.0));
					}
				}
				else
				{
					throw new ApplicationException("Document has invalid structure: Fields entry in AcroForm must be array, but isn't.");
				}
			}
			else
			{
				throw new IndexOutOfRangeException("Invalid index: pageNumber should be in the range [1..n] where n equals to the pages count.");
			}
			field.ownerDocument = OwnerDocument;
			return field;
		}

		/// <summary>
		/// Adds another widget on a 1-based page for a field already in the form. It throws when no
		/// field has that full name, and also when the field found has a different imethod_43 value
		/// from the one passed in. A field whose dictionary still has P is first split: a widget is
		/// made from its current Rect and takes the field's slot in that page's Annots, and P and
		/// Rect are removed from the field. Only after that is the new widget for rect added.
		/// </summary>
		public void AddFieldAppearance(Field field, int pageNumber, Rectangle rect)
		{
			if (pageNumber > 0 && pageNumber <= OwnerDocument.interface101_0.imethod_2().imethod_51().imethod_39())
			{
				EnsureAcroForm();
				Field existing = FindFieldByName(field.FullName);
				if (existing != null && field.GetEngineObject() != null)
				{
					if (existing.GetEngineObject().imethod_43() != field.GetEngineObject().imethod_43())
					{
						throw new ArgumentException("Other field with the same name exists on the form.");
					}
					if (field.GetEngineDictionary().imethod_47("P"))
					{
						IAnnotationDictionary widget = field.AddWidgetForRectangle(field.Rect);
						widget.imethod_18().imethod_46("P", field.GetEngineDictionary()["P"]);
						IPdfDictionary pageDictionary = field.GetEngineDictionary()["P"].imethod_18();
						if (!pageDictionary.imethod_47("Annots"))
						{
							pageDictionary.imethod_46("Annots", new PdfIndirectObject(field.GetEngineDictionary(), field.GetEngineDictionary().imethod_28().imethod_10(), 0, new PdfArray(field.GetEngineDictionary())));
						}
						IPdfArray annotations = pageDictionary["Annots"].imethod_19();
						// Stays -1 when the field is not in Annots. In that case the split-off
						// widget is appended instead of replacing an entry.
						int num2 = -1;
						for (int i = 0; i < annotations.imethod_39(); i++)
						{
							if (annotations[i].imethod_22() != null && annotations[i].imethod_22().imethod_43() == field.GetEngineObject().imethod_43())
							{
								num2 = i;
								break;
							}
						}
						if (num2 != -1)
						{
							annotations[num2] = widget;
						}
						else
						{
							annotations.imethod_40(widget);
						}
						field.GetEngineDictionary().imethod_51("P");
						field.GetEngineDictionary().imethod_51("Rect");
					}
					IAnnotationDictionary value = field.AddWidgetForRectangle(rect);
					Page page = OwnerDocument.Pages[pageNumber];
					if (page.interface31_0.imethod_45().imethod_10() == null)
					{
						page.interface31_0.imethod_45().imethod_11(new PdfArray(page.interface31_0));
					}
					page.interface31_0.imethod_45().imethod_10().imethod_40(value);
					value.imethod_18().imethod_46("P", (page.interface31_0 as IPdfValue).imethod_22());
				}
				else
				{
					throw new ArgumentException("Field with this name was not added on the form. Please add field to the form first with Add() method.");
				}
			}
			else
			{
				throw new IndexOutOfRangeException("Invalid index: pageNumber should be in the range [1..n] where n equals to the pages count.");
			}
		}

		/// <summary>
		/// Does nothing if the field object is already in the Fields array. Otherwise its T name is
		/// made unique among the existing T values. A counter goes before any "[" suffix: if
		/// "txt[0]" is taken, "txt1[0]" is tried, then "txt2[0]". After that the field is appended
		/// to both the array and fieldEntries.
		/// </summary>
		internal void AddToFieldList(Field field)
		{
			EnsureAcroForm();
			IPdfArray fieldArray = OwnerDocument.interface101_0.imethod_1().imethod_47()["Fields"].imethod_19();
			string text = field.GetEngineDictionary()["T"].imethod_16().imethod_40();
			Hashtable hashtable = new Hashtable();
			foreach (IAnnotationDictionary entry in fieldArray)
			{
				if (entry.imethod_43() == field.GetEngineObject().imethod_43())
				{
					return;
				}
				if (entry.imethod_18().imethod_47("T"))
				{
					hashtable[entry.imethod_18()["T"].imethod_16().imethod_40()] = 1;
				}
			}
			int num = 1;
			string text2 = text;
			string str = "";
			string text3 = text;
			int num2 = text.IndexOf("[");
			if (num2 != -1)
			{
				str = text.Substring(num2, text.Length - num2);
				text3 = text.Substring(0, num2);
			}
			while (hashtable[text2] != null)
			{
				text2 = text3 + num + str;
				num++;
			}
			if (text2 != text)
			{
				field.GetEngineDictionary().imethod_46("T", new PdfString(field.GetEngineDictionary(), text2));
			}
			fieldArray.imethod_40(field.GetEngineObject());
			fieldEntries.Add(field);
		}

		/// <summary>
		/// Deep-copies the field dictionary into a new indirect object and wraps it as a Field. The
		/// keys P and Parent are given to the cloner before copying. Add sets P afterwards, and
		/// each radio button kid of the clone has Parent pointed back to the clone here.
		/// </summary>
		internal Field CloneField(Field field)
		{
			IPdfContext context = OwnerDocument.interface101_0.imethod_1().imethod_22();
			DictionaryCloner cloner = new DictionaryCloner(context);
			string[] array = new string[2];
			array[0] = "P";
			array[1] = "Parent";
			cloner.method_7(array);
			IPdfDictionary clonedDictionary = cloner.method_8(field.GetEngineDictionary()).imethod_18();
			IAnnotationDictionary clonedObject = PdfObjectFactory.smethod_14(context, context.imethod_28().imethod_10(), 0, clonedDictionary);
			Field clone = Field.CreateField(clonedObject, OwnerDocument) as Field;
			if (clone is RadioButtonField)
			{
				foreach (WidgetAnnotation item in clone)
				{
					item.GetEngineDictionary().imethod_46("Parent", clone.GetEngineObject());
				}
			}
			return clone;
		}

		/// <summary>
		/// Removes the field object from the Annots array of every page that has one. The AcroForm
		/// Fields array is left unchanged.
		/// </summary>
		internal void RemoveFieldFromPages(Field field)
		{
			for (int i = 1; i <= OwnerDocument.interface101_0.imethod_2().imethod_51().imethod_24()
				.imethod_39(); i++)
			{
				IPage page = OwnerDocument.interface101_0.imethod_2().imethod_47(i);
				if (page.imethod_45().imethod_10() != null)
				{
					page.imethod_45().imethod_10().imethod_43(field.GetEngineObject());
				}
			}
		}

		/// <summary>
		/// True only when XfaData exists and the AcroForm actually has an XFA entry.
		/// </summary>
		internal bool HasXfa()
		{
			return XfaData != null && OwnerDocument.interface101_0.imethod_1().imethod_18()["AcroForm"].imethod_18().imethod_47("XFA");
		}

		/// <summary>
		/// Saves the XML as UTF-8 into a new stream encoded with the const_0 filter. It stores that
		/// stream as the AcroForm XFA entry, replacing any earlier one, and then builds XfaData
		/// again from the document.
		/// </summary>
		public void AssignXfa(XmlDocument xml)
		{
			IPdfContext context = OwnerDocument.interface101_0.imethod_1();
			IPdfStream stream = new PdfStream(context);
			IEncoder encoder = EncoderFactory.smethod_0(StreamFilterKind.const_0);
			IPdfDictionary parameters = new PdfDictionary(context);
			MemoryStream memoryStream = new MemoryStream();
			XmlTextWriter w = new XmlTextWriter(memoryStream, Encoding.UTF8);
			xml.Save(w);
			memoryStream.Seek(0L, SeekOrigin.Begin);
			stream.imethod_52().imethod_7(encoder, parameters, memoryStream);
			OwnerDocument.interface101_0.imethod_1().imethod_18()["AcroForm"].imethod_18()
				.imethod_46("XFA", PdfObjectFactory.smethod_14(context, context.imethod_28().imethod_10(), 0, stream));
			XfaData = new XFA(OwnerDocument);
		}

		/// <summary>
		/// Depth-first walk that collects leaf fields (those with Count 0) in child order.
		/// Non-field widget children are skipped.
		/// </summary>
		private void CollectTerminalFields(Field field, IList result)
		{
			if (field.Count == 0)
			{
				result.Add(field);
			}
			else
			{
				foreach (WidgetAnnotation item in field)
				{
					if (item is Field)
					{
						CollectTerminalFields(item as Field, result);
					}
				}
			}
		}

		private IList GetTerminalFields()
		{
			IList iList = new ArrayList();
			foreach (WidgetAnnotation item in this)
			{
				if (item is Field)
				{
					CollectTerminalFields(item as Field, iList);
				}
			}
			return iList;
		}

		private Field[] ToFieldArray(IList list)
		{
			Field[] array = new Field[list.Count];
			for (int i = 0; i < list.Count; i++)
			{
				array[i] = (list[i] as Field);
			}
			return array;
		}

		/// <summary>
		/// Builds a new array of leaf fields on each read, so hierarchical fields appear as their
		/// terminal descendants.
		/// </summary>
		public Field[] Fields
		{
			get
			{
				IList terminalFields = GetTerminalFields();
				return ToFieldArray(terminalFields);
			}
		}

		/// <summary>
		/// Returns the overlap, or null when there is none. (0,0,10,10) and (5,5,20,20) give
		/// (5,5,10,10). Rectangles that only touch at an edge give a zero-width result instead of
		/// null.
		/// </summary>
		private Rectangle Intersect(Rectangle first, Rectangle second)
		{
			double a = Math.Max(first.LLX, second.LLX);
			double num = Math.Min(first.URX, second.URX);
			double a2 = Math.Max(first.LLY, second.LLY);
			double num2 = Math.Min(first.URY, second.URY);
			if (a > num || a2 > num2)
			{
				return null;
			}
			return new Rectangle(a, a2, num, num2);
		}

		/// <summary>
		/// True when the overlap equals inner exactly, meaning inner lies wholly within outer,
		/// edges included.
		/// </summary>
		private bool ContainsRect(Rectangle outer, Rectangle inner)
		{
			Rectangle rectangle2 = Intersect(outer, inner);
			if (rectangle2 == null)
			{
				return false;
			}
			return rectangle2.LLX == inner.LLX && rectangle2.LLY == inner.LLY && rectangle2.URX == inner.URX && rectangle2.URY == inner.URY;
		}

		/// <summary>
		/// Returns the leaf fields whose Rect lies fully inside rect. A field that only partly
		/// overlaps is left out.
		/// </summary>
		public Field[] GetFieldsInRect(Rectangle rect)
		{
			ArrayList arrayList = new ArrayList();
			IList iList = GetTerminalFields();
			for (int i = 0; i < iList.Count; i++)
			{
				if (ContainsRect(rect, (iList[i] as Field).Rect))
				{
					arrayList.Add(iList[i]);
				}
			}
			return ToFieldArray(arrayList);
		}

		/// <summary>
		/// Unlike EnsureResources, this always replaces DR with an empty Font dictionary when an
		/// AcroForm exists, and it does not register Helv.
		/// </summary>
		internal Resources CreateResources()
		{
			IPdfDictionary acroForm = OwnerDocument.interface101_0.imethod_1().imethod_18()["AcroForm"].imethod_18();
			if (acroForm != null)
			{
				IPdfDictionary resourceDictionary = new PdfDictionary(acroForm);
				IPdfDictionary value = new PdfDictionary(acroForm);
				resourceDictionary.imethod_46("Font", value);
				acroForm.imethod_46("DR", resourceDictionary);
			}
			defaultResources = Resources.smethod_2(this);
			return defaultResources;
		}

		/// <summary>
		/// Does nothing unless the form is Static. Otherwise it clears the page content and redraws
		/// it from the XFA template: a black box for each leaf field on that page that has a
		/// template node, plus its caption text. Content drawn earlier on the page is lost.
		/// </summary>
		internal void WriteStaticAppearance(int pageNumber)
		{
			if (Type != FormType.Static)
			{
				return;
			}
			Page page = OwnerDocument.Pages[pageNumber];
			page.Contents.Clear();
			ArrayList arrayList = new ArrayList();
			Point point = XfaData.GetContentOrigin(page);
			foreach (Field item in GetTerminalFields())
			{
				if (item.PageIndex != pageNumber)
				{
					continue;
				}
				XmlNode fieldTemplate = XfaData.GetFieldTemplate(item.FullName);
				if (fieldTemplate == null)
				{
					continue;
				}
				double num = 0.0;
				XFA.CaptionInfo caption = new XFA.CaptionInfo(page, fieldTemplate);
				if (caption != null)
				{
					num = caption.GetReserveValue();
				}
				// The x position adds the content origin's X component. The caption's reserved
				// width is added to x and subtracted from w, so the box starts to the right of the
				// caption.
				double num2 = new XFA.UnitValue(page, fieldTemplate.Attributes["x"].Value).ToPoints() + point.X + num;
				double num3 = new XFA.UnitValue(page, fieldTemplate.Attributes["y"].Value).ToPoints() + point.Y;
				double num4 = new XFA.UnitValue(page, fieldTemplate.Attributes["w"].Value).ToPoints() - num;
				double num5 = new XFA.UnitValue(page, fieldTemplate.Attributes["h"].Value).ToPoints();
				// XFA y is measured down from the top, so it is flipped. With page height 792, y =
				// 100 and h = 20, the box's bottom edge is at 672.
				num3 = page.Rect.Height - num3 - num5;
				arrayList.Add(new Operator.SetRGBColorStroke(System.Drawing.Color.Black));
				arrayList.Add(new Operator.Re(num2, num3, num4, num5));
				arrayList.Add(new Operator.Stroke());
				if (caption == null)
				{
					continue;
				}
				arrayList.Add(new Operator.BT());
				string text = caption.GetCaptionText();
				IFontMetrics fontMetrics = null;
				string key = "";
				IDateValue lastFont;
				FontResolver.smethod_3(text, page.Resources.interface46_0, out lastFont, out fontMetrics, out key);
				// The caption is drawn at a fixed 10-point size. Starting at bottom + (h - 10) / 2
				// centres it vertically: for h = 20 it starts 5 points above the box bottom.
				double fontSize = 10.0;
				double num6 = num3 + (num5 - fontSize) / 2.0;
				// Subtracting num takes x back to the caption's left edge, in front of the box.
				arrayList.Add(new Operator.MoveTextPosition(num2 - num, num6));
				arrayList.Add(new Operator.SelectFont(key, fontSize));
				arrayList.Add(new Operator.ShowText(-1, new FontOperand(lastFont)));
				arrayList.Add(new Operator.ET());
			}
			page.Contents.Add(arrayList);
		}

		/// <summary>
		/// Walks a shared list of field entries and converts each raw entry into a Field when
		/// Current reads it. The converted object is written back to the list, so later passes and
		/// indexing reuse it.
		/// </summary>
		internal class FieldEnumerator : IEnumerator
		{
			private readonly Document document;

			private readonly IList items;

			private int position = -1;

			public FieldEnumerator(Document document, IList items)
			{
				this.document = document;
				this.items = items;
			}

			public bool MoveNext()
			{
				// Document.smethod_3 is given the 1-based number of the next item, and a true
				// result ends enumeration early.
				if (Document.smethod_3(position + 2))
				{
					return false;
				}
				return ++position < items.Count;
			}

			public void Reset()
			{
				position = -1;
			}

			public object Current
			{
				get
				{
					Document.smethod_4(position + 1);
					WidgetAnnotation widgetAnnotation = items[position] as WidgetAnnotation;
					if (widgetAnnotation == null)
					{
						widgetAnnotation = Field.CreateField(items[position] as PdfIndirectObject, document);
						items[position] = widgetAnnotation;
						return widgetAnnotation;
					}
					return widgetAnnotation;
				}
			}
		}
	}
}
