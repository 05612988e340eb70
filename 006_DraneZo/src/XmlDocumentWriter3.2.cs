/*
 * Serializes an element tree to indented UTF-8 XML by visiting it, and writes image payloads out
 * as separate files. The file also holds small supporting types. XmlDocumentWriter3 is reset by
 * each Save call and then receives Begin/End and Visit callbacks from element.Accept, so each
 * opening callback must be matched by its closing one for the nesting to stay valid. ExtensionHost
 * maps tags to operations built by index and starts them lazily. WeakHolder switches its reference
 * to a PdfObject between strong and weak while the owner's registry is active.
 */
using System;
using System.Runtime.InteropServices;

internal sealed class XmlDocumentWriter3 : ElementVisitor
{
	/// <summary>
	/// Built on each Save from the output path, or from null when saving to a stream; it supplies
	/// each image file path and that path's relative form.
	/// </summary>
	private PathResolver2 pathResolver;

	private System.Xml.XmlTextWriter writer;

	public void SaveToFile(Element4 element, string path)
	{
		// The using block disposes the file stream after Save has flushed the writer; Save itself
		// leaves the stream open.
		using (System.IO.Stream stream = System.IO.File.Create(path))
		{
			Save(element, stream, path);
		}
	}

	public void SaveToStream(Element4 element, System.IO.Stream stream)
	{
		// Passes null as the path, so the PathResolver2 is built with no output file location.
		Save(element, stream, null);
	}

	private void Save(Element4 element, System.IO.Stream stream, string path)
	{
		// Both fields are replaced on every call, so one instance can save several trees in turn
		// but not at the same time.
		pathResolver = new PathResolver2(path);
		writer = new System.Xml.XmlTextWriter(stream, System.Text.Encoding.UTF8);
		writer.Namespaces = true;
		writer.Formatting = System.Xml.Formatting.Indented;
		// Passing true writes standalone="yes" in the XML declaration.
		writer.WriteStartDocument(true);
		writer.WriteStartElement(StringTable5.Lookup(-844737760));
		writer.WriteAttributeString(StringTable5.Lookup(-844732482), StringTable5.Lookup(-844740551));
		writer.WriteAttributeString(StringTable5.Lookup(-844782389), StringTable5.Lookup(-844784877));
		// This outer group wraps everything the tree writes; the two WriteEndElement calls below
		// close it and then the root, in that order.
		writer.WriteStartElement(StringTable5.Lookup(-844755262));
		writer.WriteAttributeString(StringTable5.Lookup(-844755432), StringTable5.Lookup(-844391070));
		element.Accept(this);
		writer.WriteEndElement();
		writer.WriteEndElement();
		writer.WriteEndDocument();
		// Flush rather than Close keeps the caller's stream open.
		writer.Flush();
	}

	public override void BeginGroup(ResizableBox box)
	{
		writer.WriteStartElement(StringTable5.Lookup(-844755262));
	}

	public override void EndGroup(ResizableBox box)
	{
		writer.WriteEndElement();
	}

	public override void VisitMatrix(GroupElement2 group)
	{
		// The element is left open so that children are written inside it; EndMatrix must follow
		// to close it.
		writer.WriteStartElement(StringTable5.Lookup(-844755262));
		TransformMatrix2 matrix = group.GetMatrix();
		string name = StringTable5.Lookup(-844755432);
		string text = StringTable5.Lookup(-844391043);
		// The six coefficients A to F go through FormatNumber, so the attribute text does not
		// depend on culture.
		object[] args = new object[6]
		{
			FormatNumber(matrix.GetA()),
			FormatNumber(matrix.GetB()),
			FormatNumber(matrix.GetC()),
			FormatNumber(matrix.GetD()),
			FormatNumber(matrix.GetE()),
			FormatNumber(matrix.GetF())
		};
		string value = System.String.Format(text, args);
		WriteAttribute(name, value);
	}

	public override void EndMatrix(GroupElement2 group)
	{
		writer.WriteEndElement();
	}

	public override void VisitTextElement(TextElement textElement)
	{
		// All attributes are written before WriteString, because XmlTextWriter cannot add
		// attributes once element content has started.
		writer.WriteStartElement(StringTable5.Lookup(-844711529));
		WriteAttribute(StringTable5.Lookup(-844726322), textElement.GetPosition().X);
		WriteAttribute(StringTable5.Lookup(-844726311), textElement.GetPosition().Y);
		StyledFont font = textElement.GetFont();
		WriteAttribute(StringTable5.Lookup(-844736801), font.FontName());
		WriteAttribute(StringTable5.Lookup(-844736787), font.Size());
		WriteAttribute(StringTable5.Lookup(-844722672), textElement.GetColor());
		// The bold and italic attributes are omitted entirely when their flag is false.
		if (font.IsBold())
		{
			WriteAttribute(StringTable5.Lookup(-844736871), StringTable5.Lookup(-844748619));
		}
		if (font.IsItalic())
		{
			WriteAttribute(StringTable5.Lookup(-844736771), StringTable5.Lookup(-844748461));
		}
		writer.WriteString(textElement.GetText());
		writer.WriteEndElement();
	}

	public override void VisitImage(ImageElement5 image)
	{
		// Image kinds not listed below fall through the switch and write nothing, neither an
		// element nor a file.
		switch (image.GetImageInfo())
		{
		case ImageKind.Bmp:
		case ImageKind.Gif:
		case ImageKind.Jpeg:
		case ImageKind.Png:
		case ImageKind.Tiff:
		case ImageKind.Icon:
			writer.WriteStartElement(StringTable5.Lookup(-844764385));
			WriteAttribute(StringTable5.Lookup(-844726322), image.GetLocation().X);
			WriteAttribute(StringTable5.Lookup(-844726311), image.GetLocation().Y);
			WriteAttribute(StringTable5.Lookup(-844738425), image.GetSize().Width);
			WriteAttribute(StringTable5.Lookup(-844736841), image.GetSize().Height);
			// The bytes go to a separate file, and the element records only that file's path
			// relative to the output, as produced by the resolver.
			string text = pathResolver.CreateImagePath(image.GetImageInfo());
			using (System.IO.Stream stream = System.IO.File.Create(text))
			{
				stream.Write(image.GetBytes(), 0, image.GetBytes().Length);
			}
			WriteAttribute(StringTable5.Lookup(-844916108), pathResolver.GetRelativePath(text));
			writer.WriteEndElement();
			break;
		}
	}

	private void WriteAttribute(string name, float value)
	{
		writer.WriteAttributeString(name, FormatNumber(value));
	}

	private void WriteAttribute(string name, ColorValue6 color)
	{
		writer.WriteAttributeString(name, FormatColor(color));
	}

	private void WriteAttribute(string name, string value)
	{
		writer.WriteAttributeString(name, value);
	}

	private static string FormatNumber(float value)
	{
		// InvariantCulture keeps the decimal separator fixed, so 1.5 never becomes 1,5 under a
		// culture that uses a comma.
		return value.ToString(StringTable5.Lookup(-844748302), System.Globalization.CultureInfo.InvariantCulture);
	}

	private static string FormatColor(ColorValue6 color)
	{
		string text = StringTable5.Lookup(-844391129);
		object value = color.GetRed();
		object value2 = color.GetGreen();
		int num = color.GetBlue();
		// Red, green and blue are passed as the three format arguments, in that order.
		return System.String.Format(text, value, value2, num);
	}
}

internal sealed class NamedOption
{
	private string label;

	private bool enabled;

	internal NamedOption(string label, bool enabled)
	{
		// Only the label is checked. Both setters are private, so the values are fixed after
		// construction.
		if (label == null)
		{
			throw new System.ArgumentNullException(StringTable5.Lookup(-843613883));
		}
		SetLabel(label);
		SetEnabled(enabled);
	}

	internal string GetLabel()
	{
		return label;
	}

	private void SetLabel(string value)
	{
		label = value;
	}

	internal bool IsEnabled()
	{
		return enabled;
	}

	private void SetEnabled(bool value)
	{
		enabled = value;
	}
}

[ComVisible(true)]
[Priority(PriorityLevel.High)]
internal abstract class HostBase
{
	private SessionState2 session;

	protected HostBase()
	{
		// Each host gets its own new SessionState2. The private setter is used only here, so the
		// session never changes afterwards.
		SetSession(new SessionState2());
	}

	public SessionState2 GetSession()
	{
		return session;
	}

	private void SetSession(SessionState2 value)
	{
		session = value;
	}
}

internal abstract class ExtensionHost
{
	public abstract int GetOrder();

	/// <summary>
	/// Keyed by tag. A value is an OperationBase2, or null when the tag matched no type name or
	/// creation failed.
	/// </summary>
	private System.Collections.Generic.IDictionary<string, object> entries = new System.Collections.Generic.Dictionary<string, object>();

	protected ExtensionHost()
	{
	}

	internal virtual void RegisterEntry(string tag, BinaryReaderBase delegateMethod)
	{
		// Registering the same tag again replaces the earlier entry, including with null.
		entries[tag] = CreateEntry(tag, delegateMethod);
	}

	private object CreateEntry(string tag, BinaryReaderBase delegateMethod)
	{
		// A linear search of TypeNames with case-sensitive ordinal comparison; the first matching
		// index is passed to Create. For example, a tag equal to TypeNames[2] creates operation 2.
		for (int i = 0; i < OperationBase2.TypeNames.Length; i++)
		{
			if (tag.Equals(OperationBase2.TypeNames[i]))
			{
				try
				{
					OperationBase2 operation = OperationBase2.Create(i);
					operation.Attach(this, delegateMethod);
					return operation;
				}
				catch (Exception ex)
				{
					// A failure while creating or attaching is reported and stores null instead of
					// passing the exception on.
					System.Console.Error.WriteLine(tag + ": " + ex);
					return null;
				}
			}
		}
		// An unmatched tag is reported and stored as null rather than throwing.
		System.Console.Error.WriteLine(StringTable5.Lookup(-845040772) + tag + StringTable5.Lookup(-845040882));
		return null;
	}

	public virtual void VisitAll()
	{
		foreach (object value in entries.Values)
		{
		}
	}

	public virtual OperationBase2 GetEntry(string tag)
	{
		// The dictionary indexer throws KeyNotFoundException for an unregistered tag. A registered
		// tag whose creation failed returns null.
		OperationBase2 operation = (OperationBase2)entries[tag];
		// Run happens only on the first request for an operation that has not started; later calls
		// return it as it is.
		if (operation != null && !operation.IsStarted())
		{
			operation.Run();
		}
		return operation;
	}

	/// <summary>
	/// Starts every stored operation that has not already started and skips nulls, so entries
	/// started earlier through GetEntry are not run again.
	/// </summary>
	public virtual void InitializeAll()
	{
		foreach (object value in entries.Values)
		{
			OperationBase2 operation = (OperationBase2)value;
			if (operation != null && !operation.IsStarted())
			{
				operation.Run();
			}
		}
	}

	public virtual void OnReady()
	{
	}
}

internal sealed class WeakHolder
{
	/// <summary>
	/// Only one of weakReference and target holds the object at a time, chosen by isWeak.
	/// </summary>
	private System.WeakReference weakReference;

	private PdfObject target;

	private bool isWeak;

	private DocumentRegistry registry;

	public WeakHolder(PdfObject owner)
	{
		target = owner;
		// The registry comes from the owner's style. When the style is not a DocumentRegistry, the
		// registry is null and the owner counts as inactive.
		registry = (owner as INodeContainer).GetStyle() as DocumentRegistry;
	}

	internal bool IsOwnerActive()
	{
		if (registry == null)
		{
			return false;
		}
		return registry.IsActive();
	}

	internal void SetOwnerFlag(bool value)
	{
		registry.SetActive(value);
	}

	public bool IsAlive()
	{
		// A strong holder always reports alive; a weak one reports false once the collector has
		// reclaimed the target.
		if (IsWeak() && !weakReference.IsAlive)
		{
			return false;
		}
		return true;
	}

	public bool IsWeak()
	{
		return isWeak;
	}

	public void SetWeak(
		bool value)
	{
		// While the owner is inactive, any request is turned into strong mode.
		if (!this.IsOwnerActive())
			value = false;
		if (this.isWeak != value)
		{
			if (value)
			{
				// Clearing the strong field leaves the object reachable only through the weak
				// reference, so it may be collected.
				this.weakReference = new System.WeakReference(this.target);
				this.target = null;
			}
			else
			{
				// Switching back takes whatever the weak reference still holds, which is null if
				// the object was collected in the meantime.
				this.target = (PdfObject)this.weakReference.Target;
				this.weakReference = null;
			}
		}
		this.isWeak = value;
	}

	public PdfObject GetTarget()
	{
		if (isWeak)
		{
			// In weak mode this may return null after collection.
			return (PdfObject)weakReference.Target;
		}
		return target;
	}
}
