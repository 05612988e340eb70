/*
 * Paints a URI-named image into a render result. CapturePaintTarget must run before DrawImage,
 * because it stores the target bounds used for placement and size. When the helper check on the
 * URI passes, its fragment names a document resource rendered to a bitmap; otherwise the image is
 * fetched over the network, decoded and drawn into the target under the fit mode.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.Threading;

internal sealed class ImageResourcePainter : miv
{
	private PageSource owner;

	private IPattern imageUri;

	private byn fitMode;

	private Bounds2 targetBounds;

	public ImageResourcePainter(string pagesDefinition, PageSource parent, string baseURI, byn fitMode, bool parseBaseURI)
		: base(pagesDefinition, false)
	{
		owner = parent;
		imageUri = new IPattern(baseURI, owner.GetResources().BaseURI);
		this.fitMode = fitMode;
	}

	protected override RenderResult CapturePaintTarget(RenderContext2 context, Bounds2 bounds, Bounds2 target)
	{
		targetBounds = target;
		return base.CapturePaintTarget(context, bounds, target);
	}

	protected override void DrawImage(RenderContext2 context, Bounds2 bounds, RenderResult result, CancellationToken ct)
	{
		if (IPattern.FileNameHelper.dlui(Document3.DocumentHelper.euqc(owner.GetResources()), imageUri, true))
		{
			// With an empty fragment there is nothing to look up, so nothing is drawn; otherwise
			// its first character is dropped to form the key.
			if (imageUri.Hash == string.Empty)
			{
				return;
			}
			IResource resource = (IResource)owner.GetResources().__ncef703bbff8e00e8b5d607ac(imageUri.Hash.Substring(1));
			Tuple<Bitmap, Bounds2> rendered = context.RenderBitmap(resource, ct);
			using Bitmap bitmap = rendered.Item1;
			Bounds2 item = rendered.Item2;
			// At a non-unit scale, position is scaled and truncated, size rounded up plus one: x
			// 3, width 10 at scale 1.5 give 4 and 16.
			if (context.GetScaleX() != 1f || context.GetScaleY() != 1f)
			{
				item = new Bounds2((int)((float)item.bphv() * context.GetScaleX()), (int)((float)item.bphz() * context.GetScaleY()), (int)Math.Ceiling((float)item.bpib() * context.GetScaleX()) + 1, (int)Math.Ceiling((float)item.bpid() * context.GetScaleY()) + 1);
			}
			result.cvqq(item);
			result.cvqr(new Bounds2(0, 0, item.bphv() + item.bpib(), item.bphz() + item.bpid()), bitmap, false);
			// Finally the bounds are shifted by the target's position.
			result.cvqq(new Bounds2(targetBounds.bphv() + item.bphv(), targetBounds.bphz() + item.bphz(), item.bpib(), item.bpid()));
		}
		else
		{
			using HttpSession session = new HttpSession(imageUri);
			using ISecondSlot response = owner.GetResources().Context.Network.__n30d79a2e59588bbb1aa12b3d(session);
			if (!response.feye())
			{
				return;
			}
			byte[] array;
			if (response.fexv().ejwx().aryw() == ElementNames.zod.gkyq)
			{
				// The size passed is the unscaled target size times 0.75: a 400-pixel-wide target
				// at scale 1 gives 300.
				array = RenderHelper.fggm(response, context.GetHost(), ct, new uux(IValue.evsw(targetBounds.bpib() / context.GetScaleX() * 0.75f), IValue.evsw(targetBounds.bpid() / context.GetScaleY() * 0.75f)));
			}
			else
			{
				array = StreamCopier.exti(response.fexw().eonx());
			}
			using MemoryStream memoryStream = new MemoryStream(array);
			using Bitmap image = new Bitmap(memoryStream);
			DrawScaled(image, targetBounds, pkt.dwll(0f, 0f, image.Width, image.Height), result);
		}
	}

	private void DrawScaled(Bitmap image, Bounds2 bounds, rvh sourceRect, RenderResult result)
	{
		using Bitmap bitmap = new Bitmap(bounds.bpib(), bounds.bpid(), PixelFormat.Format32bppArgb);
		rvh rect = pkt.dwll(0f, 0f, bounds.bpib(), bounds.bpid());
		// Maps the whole source image onto the target rectangle by fitMode; the image is drawn at
		// natural size and the transform does the fitting.
		qhl transform = tme.etfw(sourceRect, rect, fitMode);
		using (Graphics graphics = Graphics.FromImage(bitmap))
		{
			graphics.Transform = new Matrix(transform.A, transform.B, transform.C, transform.D, transform.E, transform.F);
			graphics.DrawImage(image, 0, 0, image.Width, image.Height);
		}
		result.cvqr(bounds, bitmap, false);
	}
}
