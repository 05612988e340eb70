/*
 * Walks a visited element tree into a qpp document held in memory, then in Finish copies the
 * finished bytes, compressed or not, to the caller's stream. A stack of aacq content holders
 * tracks nesting: VisitSpan pushes two and VisitContainer pops both, VisitImage pushes one and
 * VisitLink pops it, and other visits draw into the top holder.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;

internal sealed class PageRenderer : vyx
{
	private Stream output;

	private qpp document;

	private Stack<aacq> contents = new Stack<aacq>();

	private Matrix2 pageMatrix = new Matrix2();

	private obs cache = new obs();

	private LayoutSettings settings = new LayoutSettings();

	public PageRenderer(Stream outputStream, LayoutSettings resources, kek options)
	{
		output = outputStream;
		document = new qpp(new MemoryStream(), options);
		settings = resources;
		WriteHeader();
		// Scales by 20 on both axes; VisitText prepends 0.05, the reciprocal, to its own matrix.
		pageMatrix.fblh(20f, 20f, MatrixOrder.Prepend);
	}

	public void Accept(AnimationEffect element)
	{
		element.__na97593e4e9edb3c473670d57(this);
	}

	private void WriteHeader()
	{
		rmu rmu = new rmu(document);
		rmu.ewft(document.eqlz().cwaf());
		htv htv = new htv(document);
		htv.ciln();
		oiq oiq = new oiq(document);
		oiq.ecqj(settings);
		// Tied to the same cwah flag that makes Finish add 2 to the patched count.
		if (document.eqlz().cwah())
		{
			document.eqma().gfal(eln.bjww());
			document.eqlu();
		}
	}

	public void Finish()
	{
		document.eqlw(document.eqlz().cwah());
		document.eqma().gfbc(jic.bituC, 0);
		// Header fields are patched in place: offset 4 gets the total stream length as an int,
		// offset 19 the eqmb count plus 2 when cwah is set, so 5 entries with cwah give 7.
		Stream baseStream = document.eqma().gfbe().BaseStream;
		baseStream.Position = 4L;
		document.eqma().gfan((int)baseStream.Length);
		baseStream.Position = 19L;
		document.eqma().gfam((short)(document.eqmb().Count + (document.eqlz().cwah() ? 2 : 0)));
		baseStream.Position = 0L;
		if (document.eqlz().cwaf())
		{
			WriteCompressed(baseStream);
		}
		else
		{
			hya.cjir(baseStream, output);
		}
	}

	public override void VisitSpan(PageContent page)
	{
		// Reserves an index for the outer holder and registers csml's value under it; a second
		// holder with its own index is pushed above it.
		short index = document.eqlv();
		document.eqll(index, page.csml());
		aacq parent = new aacq(document, index);
		Push(parent);
		aacq aacq = new aacq(document, document.eqlv());
		Push(aacq);
		GlyphKey shape = new GlyphKey();
		dli dli = new dli();
		dli.bedy(new RectangleF(0f, 0f, page.csmn(), page.csmo()));
		dli.bedr(true);
		shape.__nabad2fa1935a3e2ac036b24b(dli);
		GlyphKey copy = shape.ftrx();
		short img = document.eqmc().gafw(copy);
		parent.gspz(img, pageMatrix, string.Empty, false);
		DrawAnnotation(shape, pageMatrix, parent);
		parent.gspz(aacq.gsqb(), pageMatrix, (string)null);
	}

	public override void VisitContainer(PageContent page)
	{
		// Pops in reverse of VisitSpan: the inner holder goes to gafz, the outer one is kept to
		// finish the page.
		document.eqmc().gafz(Pop());
		aacq aacq = Pop();
		// When cwap is set, a page-sized rectangle filled with dzpc and stroked with dzjy at width
		// 1 is added to the outer holder.
		if (document.eqlz().cwap())
		{
			GlyphKey shape = new GlyphKey();
			dli dli = new dli();
			dli.bedy(new RectangleF(0f, 0f, page.csmn(), page.csmo()));
			dli.bedr(true);
			shape.__nabad2fa1935a3e2ac036b24b(dli);
			shape.__nf4877f500db3b98c4d4e120c(new kja(ConvertedValue.dzpc));
			shape.__n489f29048649c0cbabc2c1cb(new amn(new kja(ConvertedValue.dzjy), 1f));
			short img = document.eqmc().gafw(shape);
			aacq.gspz(img, pageMatrix, string.Empty, false);
		}
		document.eqlm(aacq);
	}

	public override void VisitImage(GlyphTable field)
	{
		aacq aacq = Peek();
		// The new holder becomes the stack top, so later visits draw into it until VisitLink pops
		// it.
		aacq aacq2 = new aacq(document, document.eqlv());
		if (field.__n79c8ff6d56298b23b1d94f04() != null)
		{
			DrawAnnotation(field.__n79c8ff6d56298b23b1d94f04(), field.__n2250ec97ee43820c4891ca41(), aacq);
		}
		string text = string.Empty;
		// A link target gets a name formatted from the holder's id and is registered under that
		// id; otherwise the name stays empty.
		if (field.__na80b2a5bfae86a42c65cea21() != null)
		{
			text = string.Format(StringTable3.fnyf(-1480073752), aacq2.gsqb());
			document.eqmc().gaga(aacq2.gsqb(), field.__na80b2a5bfae86a42c65cea21());
		}
		aacq.gspz(aacq2.gsqb(), field.__n2250ec97ee43820c4891ca41(), text);
		Push(aacq2);
	}

	public override void VisitLink(GlyphTable field)
	{
		document.eqmc().gafz(Pop());
	}

	public override void VisitText(hkc image)
	{
		aacq aacq = Peek();
		short img = document.eqmc().gafv(image);
		if (image.cgma() != null)
		{
			// From here aacq is the link holder, not the stack top.
			aacq = PushLink(image.cgma(), aacq);
		}
		Matrix2 matrix = ((image.__n2250ec97ee43820c4891ca41() != null) ? image.__n2250ec97ee43820c4891ca41().fblw() : new Matrix2());
		matrix.fblh(0.05f, 0.05f, MatrixOrder.Prepend);
		GlyphKey shape = new GlyphKey();
		dli dli = new dli();
		// The rectangle's top is the origin raised by dfpe: origin Y 100 with dfpe 12 gives a
		// rectangle starting at Y 88.
		dli.bedy(new RectangleF(image.cglu().X, image.cglu().Y - image.cglm().dfpe(), image.__n92ca0cbfba310066779b16dd().Width, image.__n92ca0cbfba310066779b16dd().Height));
		dli.bedr(true);
		shape.__nabad2fa1935a3e2ac036b24b(dli);
		short content = document.eqmc().gafw(shape);
		aacq.gspz(content, new Matrix2(), string.Empty, false);
		if (image.__n79c8ff6d56298b23b1d94f04() != null)
		{
			DrawAnnotation(image.__n79c8ff6d56298b23b1d94f04(), image.__n2250ec97ee43820c4891ca41(), aacq);
		}
		aacq.gspz(img, matrix, string.Empty);
		if (image.cgma() != null)
		{
			document.eqmc().gafz(aacq);
		}
	}

	public override void VisitShape(GlyphKey shape)
	{
		aacq aacq = Peek();
		if (shape.__n79c8ff6d56298b23b1d94f04() != null)
		{
			DrawAnnotation(shape.__n79c8ff6d56298b23b1d94f04(), shape.__n2250ec97ee43820c4891ca41(), aacq);
		}
		short img = document.eqmc().gafw(shape);
		aacq.gspz(img, shape.__n2250ec97ee43820c4891ca41(), string.Empty);
	}

	public override void VisitPicture(xgc part)
	{
		// gawy may replace the part or return null; null draws nothing.
		part = part.gawy(this, cache, false, false);
		if (part != null)
		{
			DrawPicture(part);
		}
	}

	public override void VisitCommand(ako array)
	{
		document.eqls(array);
	}

	public override void __n385feadd4dd1ebf81347393c(bbu embedded)
	{
		document.eqlt(embedded);
	}

	private void WriteCompressed(Stream source)
	{
		// The first 8 bytes are copied unchanged and only the rest is compressed, so the length
		// patched at offset 4 is the uncompressed size; a 1000-byte stream yields 8 raw bytes plus
		// 992 compressed.
		xxn xxn = new xxn(output);
		byte[] array = new byte[8];
		source.Read(array, 0, array.Length);
		xxn.gfal(array);
		byte[] buffer = new byte[(int)(source.Length - array.Length)];
		source.Read(buffer, 0, buffer.Length);
		byte[] buffer2 = mgz.dhnl(buffer, pmr.pmt);
		xxn.gfal(buffer2);
	}

	private void DrawPicture(xgc part)
	{
		GlyphKey shape = new GlyphKey();
		dli dli = new dli();
		dli.bedy(new RectangleF(0f, 0f, part.gavr().Width, part.gavr().Height));
		dli.bedr(true);
		shape.__nabad2fa1935a3e2ac036b24b(dli);
		shape.__nf4877f500db3b98c4d4e120c(CreateFill(part));
		Matrix2 matrix = new Matrix2();
		matrix.fbli(part.gavp().X, part.gavp().Y, MatrixOrder.Prepend);
		aacq aacq = Peek();
		if (part.gawg() != null)
		{
			aacq = PushLink(part.gawg(), aacq);
		}
		short img = document.eqmc().gafw(shape);
		aacq.gspz(img, matrix, string.Empty);
		if (part.gawg() != null)
		{
			document.eqmc().gafz(aacq);
		}
	}

	/// <summary>
	/// The clamped fill is scaled so the akii source size stretches to gavr: a 200-wide picture
	/// over a cvmu of 100 gives x scale 2.
	/// </summary>
	private static LayoutContext CreateFill(xgc part)
	{
		LayoutContext fill = new LayoutContext(part.gavu());
		fill.gygf(WrapMode.Clamp);
		Matrix2 matrix = new Matrix2();
		ResourceKind2 kind = ajd.akii(part.gavu());
		float x = part.gavr().Width / kind.cvmu();
		float y = part.gavr().Height / kind.cvmv();
		matrix.fblh(x, y, MatrixOrder.Prepend);
		fill.gygd(matrix);
		return fill;
	}

	private aacq PushLink(FontDescriptor page, aacq content)
	{
		// The holder is placed into content under a name built from its id, and the target page is
		// registered under that id.
		aacq aacq = new aacq(document, document.eqlv());
		content.gspz(aacq.gsqb(), new Matrix2(), string.Format(StringTable3.fnyf(-1480073752), aacq.gsqb()));
		document.eqmc().gaga(aacq.gsqb(), page);
		content = aacq;
		// Not pushed; the caller hands it to the document after drawing into it, so no matching
		// Pop is needed.
		return content;
	}

	private void DrawAnnotation(GlyphKey annotation, Matrix2 matrix, aacq content)
	{
		short img = document.eqmc().gafw(annotation);
		// Starts from the annotation's own transform or identity, then prepends the caller's
		// matrix when given; the true flag sets annotations apart from page rectangles, which pass
		// false.
		Matrix2 transform = ((annotation.__n2250ec97ee43820c4891ca41() != null) ? annotation.__n2250ec97ee43820c4891ca41().fblw() : new Matrix2());
		if (matrix != null)
		{
			transform.fblj(matrix, MatrixOrder.Prepend);
		}
		content.gspz(img, transform, string.Empty, true);
	}

	private void Push(aacq pdfObject)
	{
		contents.Push(pdfObject);
	}

	/// <summary>
	/// Pop and Peek throw InvalidOperationException on an empty stack, as an unmatched
	/// VisitContainer or VisitLink would cause.
	/// </summary>
	private aacq Pop()
	{
		return contents.Pop();
	}

	private aacq Peek()
	{
		return contents.Peek();
	}
}
