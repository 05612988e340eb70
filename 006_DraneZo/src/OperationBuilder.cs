/*
 * Records visitor calls instead of acting on them. Each override appends an IInvoker that keeps
 * the argument. Finish replays the list in order against a new GridCellRecorder made from the
 * inherited context, then finishes that recorder. Each nested class replays one method:
 * TextOperation calls VisitImage, ImageOperation VisitFrame, BeginOperation Begin,
 * StyleChangeOperation Emit, StyleOperation EmitAt, and CloseOperation Reset.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

/// <summary>
/// Contains recorded drawing operators
/// </summary>
internal sealed class OperationBuilder : ElementVisitor
{
	/// <summary>
	/// Call order is kept here. Nothing clears the list, so a second Finish replays every recorded
	/// call again onto another fresh recorder.
	/// </summary>
	private System.Collections.Generic.List<IInvoker> operations = new System.Collections.Generic.List<IInvoker>();

	internal OperationBuilder(AssignNode node)
	: base(node)
	{ }

	internal override void VisitImage(ImageXObjectInfo image)
	{
		this.operations.Add((IInvoker)new OperationBuilder.TextOperation(image));
	}

	internal override void VisitFrame(ProfileComponent frame)
	{
		this.operations.Add((IInvoker)new OperationBuilder.ImageOperation(frame));
	}

	internal override void Begin()
	{
		this.operations.Add((IInvoker)new OperationBuilder.BeginOperation());
	}

	internal override void Emit(LinkTarget target)
	{
		this.operations.Add((IInvoker)new OperationBuilder.StyleChangeOperation(target));
	}

	internal override void EmitAt(LinkTarget target)
	{
		this.operations.Add((IInvoker)new OperationBuilder.StyleOperation(target));
	}

	/// <summary>
	/// Reset is not applied now; it is stored as a CloseOperation and becomes a Reset call on the
	/// recorder during Finish.
	/// </summary>
	internal override void Reset()
	{
		this.operations.Add((IInvoker)new OperationBuilder.CloseOperation());
	}

	/// <summary>
	/// Replays recorded operators
	/// </summary>
	internal override void Finish()
	{
		// Each call to Finish builds its own recorder, so effects from one replay never reach the
		// next.
		ElementVisitor recorder = new GridCellRecorder(this.context);
		ICursor2<IInvoker> cursor = new ListCursor3<IInvoker>(this.operations);
		while (cursor.MoveNext())
		{
			cursor.Next().Invoke(recorder);
		}
		// The recorder's Finish runs only after every recorded operation has been replayed.
		recorder.Finish();
	}

	internal sealed class TextOperation : IInvoker
	{
		private ImageXObjectInfo image; // default: null

		public TextOperation(ImageXObjectInfo image)
		{
			this.image = image;
		}

		public void Invoke(ElementVisitor visitor)
		{
			visitor.VisitImage(this.image);
		}
	}

	internal sealed class ImageOperation : IInvoker
	{
		private ProfileComponent frame; // default: null

		public ImageOperation(ProfileComponent frame)
		{
			this.frame = frame;
		}

		public void Invoke(ElementVisitor visitor)
		{
			visitor.VisitFrame(this.frame);
		}
	}

	internal sealed class BeginOperation : IInvoker
	{
		public void Invoke(ElementVisitor visitor)
		{
			visitor.Begin();
		}
	}

	internal sealed class StyleChangeOperation : IInvoker
	{
		private LinkTarget target; // default: null

		public StyleChangeOperation(LinkTarget target)
		{
			this.target = target;
		}

		public void Invoke(ElementVisitor visitor)
		{
			visitor.Emit(this.target);
		}
	}

	internal sealed class StyleOperation : IInvoker
	{
		private LinkTarget target; // default: null

		public StyleOperation(LinkTarget target)
		{
			this.target = target;
		}

		public void Invoke(ElementVisitor visitor)
		{
			visitor.EmitAt(this.target);
		}
	}

	internal sealed class CloseOperation : IInvoker
	{
		public void Invoke(ElementVisitor visitor)
		{
			visitor.Reset();
		}
	}
} /* end class */
