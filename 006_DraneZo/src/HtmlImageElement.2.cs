/// <summary>
/// Implements the HTMLImageElement interface. 
/// </summary>
[global::System.Runtime.InteropServices.ComVisible(true)]
[global::Scriptable]
[global::DomName("HTMLImageElement")]
[global::Priority(PriorityLevel.Normal)]
internal sealed partial class HtmlImageElement : HtmlElement
{
	/// <summary>
	/// Holds the element and error reporter that its methods use. Each method dispatches one or two
	/// events on the element, created by the reporter from looked-up string tokens.
	/// </summary>
	private sealed class ImageSetupState
	{
		public HtmlImageElement image;

		public IErrorReporter resolver;

		public int index;

		public string path;

		public ResourceContext context;

		public CreationContext options;

		public ImageData imageDataState;

		public WorkFactory stream;

		public System.Action onSourceSet;

		public System.Action onAltSet;

		public System.Action onAlignSet;

		public System.Action onBorderSet;

		public System.Action onLongDescSet;

		public System.Action onUseMapSet;

		internal void ApplySource()
		{
			HtmlImageElement element = image;
			IErrorReporter reporter = resolver;
			string token = StringTable5.Lookup(-845014512);
			element.DispatchEvent(reporter.CreateError(token));
		}

		/// <summary>
		/// Empties the text of currentImage before dispatching. The token used here is also the
		/// first one dispatched by ApplyAlign and ApplyNamedAttributes.
		/// </summary>
		internal void ResetLongDesc()
		{
			image.currentImage.SetText(string.Empty);
			HtmlImageElement element = image;
			IErrorReporter reporter = resolver;
			string token = StringTable5.Lookup(-844764758);
			element.DispatchEvent(reporter.CreateError(token));
		}

		internal void ApplyAlt()
		{
			HtmlImageElement element = image;
			IErrorReporter reporter = resolver;
			string token = StringTable5.Lookup(-845014321);
			element.DispatchEvent(reporter.CreateError(token));
		}

		internal void ApplyAlign()
		{
			HtmlImageElement element = image;
			IErrorReporter reporter = resolver;
			string token = StringTable5.Lookup(-844764758);
			element.DispatchEvent(reporter.CreateError(token));
			HtmlImageElement element2 = image;
			IErrorReporter reporter2 = resolver;
			string token2 = StringTable5.Lookup(-844901774);
			element2.DispatchEvent(reporter2.CreateError(token2));
		}

		/// <summary>
		/// Creates a child iterator over the owner document and advances it one step. It then
		/// dispatches the same two events, in the same order, as ApplyAlign.
		/// </summary>
		internal void ApplyNamedAttributes()
		{
			HtmlImageElement element = image;
			Node3.ChildIterator.Create(element.OwnerDocument).MoveTo(Node3.IteratorStep.Next);
			HtmlImageElement element2 = image;
			IErrorReporter reporter = resolver;
			string token = StringTable5.Lookup(-844764758);
			element2.DispatchEvent(reporter.CreateError(token));
			HtmlImageElement element3 = image;
			IErrorReporter reporter2 = resolver;
			string token2 = StringTable5.Lookup(-844901774);
			element3.DispatchEvent(reporter2.CreateError(token2));
		}
	}

	/// <summary>
	/// Complete reads State.image and State.resolver, so State and Error must be set before it
	/// runs. It dispatches an event built from the captured exception with the flag true.
	/// </summary>
	private sealed class ErrorStateSetter
	{
		public System.Exception Error;

		public ImageSetupState State;

		internal void Complete()
		{
			State.image.DispatchEvent(State.resolver.CreateError(Error, true));
		}
	}

	/// <summary>
	/// Behaves the same as ErrorStateSetter: it dispatches an event built from Error with the flag
	/// true through the shared state.
	/// </summary>
	private sealed class ErrorHandlerState
	{
		public System.Exception Error;

		public ImageSetupState State;

		internal void Complete()
		{
			State.image.DispatchEvent(State.resolver.CreateError(Error, true));
		}
	}

	/// <summary>
	/// Created in the constructor, so HtmlImageHelpers.GetImageData and ResetLongDesc can use it
	/// without a null check.
	/// </summary>
	private ImageData currentImage;

	/// <summary>
	/// Starts as null; Dispose clears it only if it has been set.
	/// </summary>
	private ImageData previousImage;

	private int loadGeneration;

	/// <summary>
	/// Constructor. 
	/// </summary>
	/// <param name="p_ownerDocument">The document that owns this node.</param>
	/// <param name="p_tagName">The prefixed tag name of the element.</param>
	internal HtmlImageElement(ElementContext2 p_ownerDocument, DocumentContext p_tagName)
		: base(p_ownerDocument, p_tagName)
	{
		// A fresh record has kind 0, so IsDefault is false until SetKind(2) is called.
		currentImage = new ImageData();
	}

	/// <summary>
	/// Each DOM constructor overload creates an element with the same looked-up tag name through
	/// the window's document. The cast uses as, so an element of another type yields null.
	/// </summary>
	[global::DomConstructor]
	internal static HtmlImageElement FindImage([global::DomWindow] object window)
	{
		object windowObject = window;
		return ((IWindow)windowObject).Document2.CreateElement(StringTable5.Lookup(-845016689)) as HtmlImageElement;
	}

	[global::DomConstructor]
	internal static HtmlImageElement FindImage([global::DomWindow] object window, uint width)
	{
		object windowObject = window;
		HtmlImageElement imageElement = ((IWindow)windowObject).Document2.CreateElement(StringTable5.Lookup(-845016689)) as HtmlImageElement;
		// The uint width is converted to float by the Width setter and stored through
		// SetStyleValue.
		imageElement.Width = width;
		return imageElement;
	}

	[global::DomConstructor]
	internal static HtmlImageElement FindImage([global::DomWindow] object window, uint width, uint height)
	{
		object windowObject = window;
		HtmlImageElement imageElement = ((IWindow)windowObject).Document2.CreateElement(StringTable5.Lookup(-845016689)) as HtmlImageElement;
		imageElement.Width = width;
		imageElement.Height = height;
		return imageElement;
	}

	/// <summary>
	/// Specify an image on the client.
	/// </summary>
	[global::DomName("name")]
	public string Name
	{
		get
		{
			// These string properties return an empty string when the value is absent, never null
			// from the default.
			return GetStyleValue(AttributeNames.Html.Name, string.Empty);
		}
		set
		{
			SetStyleValue(AttributeNames.Html.Name, value);
		}
	}

	[global::DomName("align")]
	public string Align
	{
		get
		{
			return GetStyleValue(AttributeNames.Html.Align, string.Empty);
		}
		set
		{
			SetStyleValue(AttributeNames.Html.Align, value);
		}
	}

	[global::DomName("alt")]
	public string Alt
	{
		get
		{
			return GetStyleValue(AttributeNames.Html.Alt, string.Empty);
		}
		set
		{
			SetStyleValue(AttributeNames.Html.Alt, value);
		}
	}

	[global::DomName("border")]
	public string Border
	{
		get
		{
			return GetStyleValue(AttributeNames.Html.Border, string.Empty);
		}
		set
		{
			SetStyleValue(AttributeNames.Html.Border, value);
		}
	}

	/// <summary>
	/// Height, Hspace, Vspace and Width have setters only; each value goes straight to
	/// SetStyleValue.
	/// </summary>
	[global::DomName("height")]
	public float Height
	{
		set
		{
			SetStyleValue(AttributeNames.Html.Height, value);
		}
	}

	[global::DomName("hspace")]
	public int Hspace
	{
		set
		{
			SetStyleValue(AttributeNames.Html.Hspace, value);
		}
	}

	[global::DomName("isMap")]
	public bool IsMap
	{
		get
		{
			HtmlImageElement p_element = this;
			// IsMap goes through the boolean helpers of AttributeAccessor instead of the
			// style-value store the other properties use.
			return AttributeAccessor.GetBoolean((Element6)p_element, AttributeNames.Html.IsMap);
		}
		set
		{
			HtmlImageElement p_element = this;
			AttributeKey3 isMapKey = AttributeNames.Html.IsMap;
			bool num = value;
			AttributeAccessor.SetBoolean(p_element, isMapKey, num);
		}
	}

	[global::DomName("longDesc")]
	public string LongDesc
	{
		get
		{
			return GetStyleValue(AttributeNames.Html.LongDesc, string.Empty);
		}
		set
		{
			SetStyleValue(AttributeNames.Html.LongDesc, value);
		}
	}

	/// <summary>
	/// Get the source of current image. 
	/// </summary>
	[global::DomName("src")]
	public string Src
	{
		get
		{
			return GetStyleValue(AttributeNames.Html.Src, string.Empty);
		}
		set
		{
			SetStyleValue(AttributeNames.Html.Src, value);
		}
	}

	[global::DomName("useMap")]
	public string UseMap
	{
		get
		{
			return GetStyleValue(AttributeNames.Html.UseMap, string.Empty);
		}
		set
		{
			SetStyleValue(AttributeNames.Html.UseMap, value);
		}
	}

	[global::DomName("vspace")]
	public int Vspace
	{
		set
		{
			SetStyleValue(AttributeNames.Html.Vspace, value);
		}
	}

	/// <summary>
	/// Sets the image width. 
	/// </summary>
	[global::DomName("width")]
	public float Width
	{
		set
		{
			SetStyleValue(AttributeNames.Html.Width, value);
		}
	}

	protected override void Dispose(bool disposing)
	{
		// Clear drops only the byte data of each image record. Text, images and scale stay until
		// the element itself is released.
		if (currentImage != null)
		{
			currentImage.Clear();
		}
		if (previousImage != null)
		{
			previousImage.Clear();
		}
		base.Dispose(disposing);
	}

	internal override void OnAttributeChanged(ElementContext2 attribute, AttributeKey3 oldValue, AttributeKey3 newValue, EventOptions2 options)
	{
		ElementContext2 target = attribute;
		// Only a change to the src attribute triggers UpdateSource, with the new value's text. It
		// runs before base.OnAttributeChanged, so the source is updated before base handling.
		if (AttributeNames.Html.Src.Equals(AttributeAccessor.Resolve(target).Key))
		{
			UpdateSource(newValue.GetText());
		}
		base.OnAttributeChanged(attribute, oldValue, newValue, options);
	}

	/// <summary>
	/// Gives code outside the element access to the private currentImage and UpdateSource.
	/// SetAltText sends its text along the same path as a src change.
	/// </summary>
	internal static class HtmlImageHelpers
	{
		public static IImageResource GetImageData(HtmlImageElement p0)
		{
			return p0.currentImage;
		}

		public static void SetAltText(HtmlImageElement p0, string p1)
		{
			p0.UpdateSource(p1);
		}
	}

	/// <summary>
	/// A mutable record of kind, text, image, thumbnail, raw bytes and optional scale. Setters
	/// store references as given.
	/// </summary>
	private sealed class ImageData : IImageResource
	{
		private byte kind;

		private string text;

		private ContentTypeValue image;

		private ContentTypeValue thumbnail;

		private byte[] data;

		private float? scale;

		public byte GetKind()
		{
			return kind;
		}

		public void SetKind(byte meMode)
		{
			kind = meMode;
		}

		[System.Runtime.CompilerServices.SpecialName]
		public string GetName()
		{
			return text;
		}

		public void SetText(string value)
		{
			text = value;
		}

		[System.Runtime.CompilerServices.SpecialName]
		public ContentTypeValue GetImage()
		{
			return image;
		}

		public void SetImage(ContentTypeValue image)
		{
			this.image = image;
		}

		[System.Runtime.CompilerServices.SpecialName]
		public ContentTypeValue GetThumbnail()
		{
			return thumbnail;
		}

		public void SetThumbnail(ContentTypeValue image)
		{
			thumbnail = image;
		}

		[System.Runtime.CompilerServices.SpecialName]
		public byte[] GetData()
		{
			return data;
		}

		public void SetData(byte[] imgBytes)
		{
			data = imgBytes;
		}

		[System.Runtime.CompilerServices.SpecialName]
		public bool IsDefault()
		{
			// True only when the kind byte equals 2.
			return GetKind() == 2;
		}

		public float? GetScale()
		{
			return scale;
		}

		public void SetScale(float? lineWidth)
		{
			scale = lineWidth;
		}

		/// <summary>
		/// Nulls the byte data only; every other field keeps its value.
		/// </summary>
		public void Clear()
		{
			SetData(null);
		}
	}
}
