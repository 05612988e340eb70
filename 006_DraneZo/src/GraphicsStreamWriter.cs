/*
 * Visitor that writes an element tree into a tagged binary stream buffered in WriterContext's
 * MemoryStream, then copies it to the output, compressing all but the first 8 bytes when the
 * options ask. The constructor writes the header. The Visit methods define shapes, text and
 * sprites in the context dictionary and place them in the group on top of groupStack.
 * WriteDocument must come last, since it patches the size and frame count into the header. Pages
 * and groups push onto the stack and their end visits pop, so begin and end visits must pair.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;

internal sealed class GraphicsStreamWriter : ElementVisitor
{
	public GraphicsStreamWriter(Stream output, DocumentInfo3 documentInfo, WriterOptions options)
	{
		this.output = output;
		this.context = new WriterContext(new MemoryStream(), options);
		this.documentInfo = documentInfo;
		this.WriteHeader();
		// Placements that use pageTransform are scaled by 20; VisitText prepends 0.05, which is
		// 1/20, to the text matrix.
		this.pageTransform.Scale(20f, 20f, MatrixOrder.Prepend);
	}

	public void Accept(Element4 element)
	{
		element.Accept(this);
	}

	private void WriteHeader()
	{
		ModeCommandSender modeCommandSender = new ModeCommandSender(this.context);
		modeCommandSender.SendModeCommands(this.context.GetOptions().IsCompressed());
		SequenceBuilder sequenceBuilder = new SequenceBuilder(this.context);
		sequenceBuilder.BuildSequence();
		PropertiesWriter propertiesWriter = new PropertiesWriter(this.context);
		propertiesWriter.SendDocument(this.documentInfo);
		if (this.context.GetOptions().HasPreamble())
		{
			this.context.GetOutput().WriteBytes(PreambleData.GetBytes());
			this.context.WritePreamble();
		}
	}

	public void WriteDocument()
	{
		// Pending context data is finished before the end tag is written and the header is
		// patched.
		this.context.Finish(this.context.GetOptions().HasPreamble());
		this.context.GetOutput().WriteTagHeader(TagCode.End, 0);
		Stream baseStream = this.context.GetOutput().GetBinaryWriter().BaseStream;
		// The total buffered length goes in as 32 bits at offset 4, and the frame count as 16 bits
		// at offset 19. A preamble adds two frames, so 3 frames are stored as 5.
		baseStream.Position = 4L;
		this.context.GetOutput().WriteInt32((int)baseStream.Length);
		baseStream.Position = 19L;
		this.context.GetOutput().WriteInt16((short)(this.context.GetFrames().Count + (this.context.GetOptions().HasPreamble() ? 2 : 0)));
		// Rewinds so that the copy or the compression starts at the first byte.
		baseStream.Position = 0L;
		if (this.context.GetOptions().IsCompressed())
		{
			this.WriteCompressed(baseStream);
		}
		else
		{
			StreamCopier.Copy(baseStream, this.output);
		}
	}

	public override void VisitBeginPage(ResizableBox page)
	{
		// Two groups are pushed: the page group, and on top of it the content group that receives
		// the page's elements.
		short pageId = this.context.NextCharacterId();
		this.context.BeginPage(pageId, page.GetSize());
		GroupNode3 pageGroup = new GroupNode3(this.context, pageId);
		this.PushGroup(pageGroup);
		GroupNode3 contentGroup = new GroupNode3(this.context, this.context.NextCharacterId());
		this.PushGroup(contentGroup);
		PathElement path = new PathElement();
		PathBuilder7 figure = new PathBuilder7();
		figure.AddRectangle(new RectangleF(0f, 0f, page.GetWidth(), page.GetHeight()));
		figure.SetClosed(true);
		path.AddChild(figure);
		// The clone is defined as the background shape, while the original rectangle goes through
		// PlaceClip, both under pageTransform.
		PathElement background = path.Clone();
		short backgroundId = this.context.GetDictionary().DefineShape(background);
		pageGroup.Place(backgroundId, this.pageTransform, string.Empty, false);
		this.PlaceClip(path, this.pageTransform, pageGroup);
		pageGroup.Place(contentGroup.GetId(), this.pageTransform, null);
	}

	public override void VisitEndPage(ResizableBox page)
	{
		// Pops in reverse order of the pushes: the content group becomes a sprite, then the page
		// group is handed to EndPage.
		this.context.GetDictionary().DefineSprite(this.PopGroup());
		GroupNode3 pageGroup = this.PopGroup();
		if (this.context.GetOptions().DrawPageBorder())
		{
			PathElement path = new PathElement();
			PathBuilder7 figure = new PathBuilder7();
			figure.AddRectangle(new RectangleF(0f, 0f, page.GetWidth(), page.GetHeight()));
			figure.SetClosed(true);
			path.AddChild(figure);
			// The optional border is a rectangle with a transparent fill and a black stroke of
			// width 1, placed last on the page group.
			path.SetFill(new ContextBinding(ColorValue6.Transparent));
			path.SetStroke(new PenSettings(new ContextBinding(ColorValue6.Black), 1f));
			short borderId = this.context.GetDictionary().DefineShape(path);
			pageGroup.Place(borderId, this.pageTransform, string.Empty, false);
		}
		this.context.EndPage(pageGroup);
	}

	public override void VisitBeginGroup(GroupElement2 group)
	{
		GroupNode3 parent = this.PeekGroup();
		GroupNode3 child = new GroupNode3(this.context, this.context.NextCharacterId());
		if (group.GetClip() != null)
		{
			// The clip is placed in the parent with the group's transform before the child itself
			// is placed.
			this.PlaceClip(group.GetClip(), group.GetTransform(), parent);
		}
		string name = string.Empty;
		if (group.GetActions() != null)
		{
			// A group with actions is placed under a name built from its id, and its actions are
			// registered against that id.
			name = string.Format(StringTable5.Lookup(-844392321), child.GetId());
			this.context.GetDictionary().DefineActions(child.GetId(), group.GetActions());
		}
		parent.Place(child.GetId(), group.GetTransform(), name);
		// Pushed so that later visits place into it until VisitEndGroup pops it.
		this.PushGroup(child);
	}

	public override void VisitEndGroup(GroupElement2 group)
	{
		this.context.GetDictionary().DefineSprite(this.PopGroup());
	}

	public override void VisitText(TextElement text)
	{
		GroupNode3 group = this.PeekGroup();
		short textId = this.context.GetDictionary().DefineText(text);
		if (text.GetActions() != null)
		{
			group = this.AttachActions(text.GetActions(), group);
		}
		TransformMatrix2 matrix = (text.GetTransform() != null) ? text.GetTransform().Clone() : new TransformMatrix2();
		// 0.05 is 1/20, the inverse of the factor that pageTransform applies.
		matrix.Scale(0.05f, 0.05f, MatrixOrder.Prepend);
		PathElement path = new PathElement();
		PathBuilder7 figure = new PathBuilder7();
		// A rectangle covering the text box, its top at the location's Y minus the font ascent, is
		// defined and placed before the text with an identity transform.
		figure.AddRectangle(new RectangleF(text.GetLocation().X, text.GetLocation().Y - text.GetFont().GetAscent(), text.GetSize().Width, text.GetSize().Height));
		figure.SetClosed(true);
		path.AddChild(figure);
		short shapeId = this.context.GetDictionary().DefineShape(path);
		group.Place(shapeId, new TransformMatrix2(), string.Empty, false);
		if (text.GetClip() != null)
		{
			this.PlaceClip(text.GetClip(), text.GetTransform(), group);
		}
		group.Place(textId, matrix, string.Empty);
		// When actions wrapped the text, the wrapper group is defined as a sprite only after its
		// content has been placed.
		if (text.GetActions() != null)
		{
			this.context.GetDictionary().DefineSprite(group);
		}
	}

	public override void VisitPath(PathElement path)
	{
		GroupNode3 group = this.PeekGroup();
		if (path.GetClip() != null)
		{
			this.PlaceClip(path.GetClip(), path.GetTransform(), group);
		}
		short shapeId = this.context.GetDictionary().DefineShape(path);
		group.Place(shapeId, path.GetTransform(), string.Empty);
	}

	public override void VisitImage(ImageElement5 image)
	{
		// Resolution may return null, in which case nothing is written for this image.
		image = image.ResolveForRender(this, this.contentRenderer, false, false);
		if (image != null)
		{
			this.WriteImage(image);
		}
	}

	public override void VisitAttribute(AttributeElement attribute)
	{
		this.context.WriteAttribute(attribute);
	}

	public override void VisitResource(BlendMode3 resource)
	{
		this.context.WriteResource(resource);
	}

	private void WriteCompressed(Stream source)
	{
		PathEncoder2 encoder = new PathEncoder2(this.output);
		// The first 8 bytes pass through uncompressed; only the rest goes through Zlib
		// compression.
		byte[] header = new byte[8];
		source.Read(header, 0, header.Length);
		encoder.WriteBytes(header);
		byte[] body = new byte[(int)(source.Length - header.Length)];
		source.Read(body, 0, body.Length);
		byte[] data = CompressionHelper.Compress(body, CompressionMode2.Zlib);
		encoder.WriteBytes(data);
	}

	private void WriteImage(ImageElement5 image)
	{
		PathElement path = new PathElement();
		var figure = new PathBuilder7();
		var rectangleBuilder = figure;
		float x = 0f;
		float y = 0f;
		var size = image.GetSize();
		rectangleBuilder.AddRectangle(new RectangleF(x, y, size.Width, image.GetSize().Height));
		figure.SetClosed(true);
		path.AddChild(figure);
		path.SetFill(CreateImageBrush(image));
		var matrix = new TransformMatrix2();
		// The rectangle is built at the origin with the image size, then moved to the image
		// location by translation.
		matrix.Translate(image.GetLocation().X, image.GetLocation().Y, MatrixOrder.Prepend);
		var group = PeekGroup();
		if (image.GetMetadata() != null)
		{
			group = AttachActions(image.GetMetadata(), group);
		}
		short shapeId = context.GetDictionary().DefineShape(path);
		group.Place(shapeId, matrix, string.Empty);
		if (image.GetMetadata() != null)
		{
			context.GetDictionary().DefineSprite(group);
		}
	}

	private static ImageAsset CreateImageBrush(ImageElement5 image)
	{
		var asset = new ImageAsset(image.GetBytes());
		asset.SetWrapMode(WrapMode.Clamp);
		var transform = new TransformMatrix2();
		var imageData = ImageCodec.ReadInfo(image.GetBytes());
		// The scale maps the image's pixel size to its displayed size: an image 100 pixels wide
		// shown 200 wide gives 2.
		float scaleX = image.GetSize().Width / imageData.GetWidth();
		float scaleY = image.GetSize().Height / imageData.GetHeight();
		transform.Scale(scaleX, scaleY, MatrixOrder.Prepend);
		asset.SetTransform(transform);
		return asset;
	}

	private GroupNode3 AttachActions(ActionReader actions, GroupNode3 parent)
	{
		// The new group is placed under a name built from its id.
		// Callers place their content into the returned group and then define it as a sprite.
		var group = new GroupNode3(context, context.NextCharacterId());
		parent.Place(group.GetId(), new TransformMatrix2(), string.Format(StringTable5.Lookup(-844392321), group.GetId()));
		context.GetDictionary().DefineActions(group.GetId(), actions);
		parent = group;
		return parent;
	}

	private void PlaceClip(PathElement clip, TransformMatrix2 transform, GroupNode3 group)
	{
		short clipId = this.context.GetDictionary().DefineShape(clip);
		// Starts from the clip's own transform, or identity, and prepends the element's transform
		// when one is given. The true flag marks this placement as a clip.
		TransformMatrix2 matrix = (clip.GetTransform() != null) ? clip.GetTransform().Clone() : new TransformMatrix2();
		if (transform != null)
		{
			matrix.Multiply(transform, MatrixOrder.Prepend);
		}
		group.Place(clipId, matrix, string.Empty, true);
	}

	private void PushGroup(GroupNode3 group)
	{
		this.groupStack.Push(group);
	}

	private GroupNode3 PopGroup()
	{
		return this.groupStack.Pop();
	}

	private GroupNode3 PeekGroup()
	{
		return this.groupStack.Peek();
	}

	private Stream output;
	private WriterContext context;
	/// <summary>
	/// The top of this stack is the group currently receiving placements.
	/// </summary>
	private Stack<GroupNode3> groupStack = new Stack<GroupNode3>();
	private TransformMatrix2 pageTransform = new TransformMatrix2();
	private ContentRenderer contentRenderer = new ContentRenderer();
	private DocumentInfo3 documentInfo = new DocumentInfo3();
}
