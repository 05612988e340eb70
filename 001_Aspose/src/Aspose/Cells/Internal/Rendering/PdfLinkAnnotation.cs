/*
 * Builds a link annotation that either jumps to a place in this document or opens an external URI.
 * The constructor keeps the target string and the local flag. A local link also needs Destination
 * set, because the write step takes its action from that destination. An external link writes its
 * target as a URI action.
 */
using System;
using System.Drawing;

namespace Aspose.Cells.Internal.Rendering
{
	internal class PdfLinkAnnotation : PdfAnnotation
	{
		internal PdfLinkAnnotation(PdfContext context, RectangleF activeRect, String target, bool isLocal)
			: base(context, activeRect)
		{
			int pageIndex = 0;
			float X = 0f;
			float Y = 0f;
			if (isLocal)
			{
				String[] splits = target.Split('_');
				if (splits.Length >= 3)
				{
					try
					{
						pageIndex = int.Parse(splits[0]);
						X = float.Parse(splits[1]);
						Y = float.Parse(splits[2]);
					}
					catch (Exception e)
					{
						Aspose.Cells.Internal.Porting.PalDebugUtil.Debug(e);
					}
				}
			}

			mTarget = target;
			mIsLocal = isLocal;
		}

		internal override void WriteAddtionalEntriesSpecific(PdfIndirectObjectWriter writer)
		{
			// Hidden link rectangles are done with a solid border of width 0, so viewers draw no
			// frame around the active area.
			if (!mContext.Options.IsShowHyperlinkRects)
			{
				writer.WriteDictionaryEntry("/BS", "<</Type/Border/S/S/W 0>>");
			}
			if (mIsLocal)
			{
				// A local link with no Destination gets no /A entry at all.
				if (mDestination != null)
					writer.WriteDictionaryEntry("/A", mDestination.IndirectReference);
			}
			else
			{
				writer.Write("/A");
				writer.WriteDictionaryStart();
				writer.WriteDictionaryEntry("/Type", "/Action");
				writer.WriteDictionaryEntry("/S", "/URI");
				writer.WriteDictionaryEntryURI("/URI", mTarget);
				writer.WriteDictionaryEnd();
			}
		}

		internal PdfExplicitDestination Destination
		{
			set
			{
				mDestination = value;
			}

			get
			{
				return mDestination;
			}
		}

		internal String Target
		{
			set
			{
				mTarget = value;
			}

			get
			{
				return mTarget;
			}
		}

		internal bool IsLocal
		{
			get
			{
				return mIsLocal;
			}
		}

		internal override PdfAnnotationType AnnotationType
		{
			get
			{
				return PdfAnnotationType.Link;
			}
		}

		private bool mIsLocal;

		private String mTarget;

		private PdfExplicitDestination mDestination;
	}
}
