/// <summary>
/// Holds an optional transform matrix, a target path element and an enabled flag for a container
/// node. ExtendBounds merges a caller's matrix with this node's own matrix before the base bounds
/// calculation runs. Translate, Scale and Rotate each build a fresh TransformMatrix2, set it up
/// with one operation and pass it to Multiply. Multiply hands the matrix to a TransformAppender
/// through Render, and that visitor folds it into the matrix of each visited element's target, not
/// of the element itself.
/// </summary>
internal abstract class AbstractTransform : Container3, IOptionsHolder {
	protected TransformMatrix2 transformMatrix;

	protected PathElement target;

	private bool enabled;

	[System.Runtime.CompilerServices.SpecialName]
	public virtual TransformMatrix2 GetOptions() {
		return transformMatrix;
	}

	public virtual void set_Matrix(TransformMatrix2 A_1) {
		transformMatrix = A_1;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public virtual PathElement GetSettings() {
		return target;
	}

	public virtual void set_Target(PathElement A_1) {
		target = A_1;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public bool IsEnabled() {
		return enabled;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public void SetEnabled(bool A_1) {
		enabled = A_1;
	}

	/// <summary>
	/// With both matrices present, ceyc is applied to the value returned by A_3.ceyp() rather than
	/// to A_3. Otherwise whichever matrix is non-null is passed on, or null when neither is.
	/// </summary>
	public override void ExtendBounds(ref System.Drawing.PointF A_1, ref System.Drawing.PointF A_2, TransformMatrix2 A_3) {
		TransformMatrix2 result;
		if (A_3 != null && GetOptions() != null) {
			result = A_3.ceyp();
			result.ceyc(GetOptions());
		} else {
			result = A_3 ?? GetOptions();
		}
		base.ExtendBounds(ref A_1, ref A_2, result);
	}

	/// <summary>
	/// The overloads without an order argument use MatrixOrder.Prepend.
	/// </summary>
	public void Translate(float A_1, float A_2) {
		Translate(A_1, A_2, System.Drawing.Drawing2D.MatrixOrder.Prepend);
	}

	public void Translate(float A_1, float A_2, System.Drawing.Drawing2D.MatrixOrder A_3) {
		TransformMatrix2 matrix = new TransformMatrix2();
		matrix.ceyb(A_1, A_2);
		Multiply(matrix, A_3);
	}

	public void Scale(float A_1, float A_2) {
		Scale(A_1, A_2, System.Drawing.Drawing2D.MatrixOrder.Prepend);
	}

	public void Scale(float A_1, float A_2, System.Drawing.Drawing2D.MatrixOrder A_3) {
		TransformMatrix2 matrix = new TransformMatrix2();
		matrix.ceya(A_1, A_2);
		Multiply(matrix, A_3);
	}

	public void Rotate(float A_1) {
		Rotate(A_1, System.Drawing.Drawing2D.MatrixOrder.Prepend);
	}

	public void Rotate(float A_1, System.Drawing.Drawing2D.MatrixOrder A_2) {
		TransformMatrix2 matrix = new TransformMatrix2();
		matrix.ceyg(A_1);
		Multiply(matrix, A_2);
	}

	public void Multiply(TransformMatrix2 A_1) {
		Multiply(A_1, System.Drawing.Drawing2D.MatrixOrder.Prepend);
	}

	public void Multiply(TransformMatrix2 A_1, System.Drawing.Drawing2D.MatrixOrder A_2) {
		Render(new TransformAppender(A_1, A_2));
	}

	private sealed class TransformAppender : ElementVisitor {
		private readonly TransformMatrix2 matrix;

		private readonly System.Drawing.Drawing2D.MatrixOrder order;

		public TransformAppender(TransformMatrix2 A_1, System.Drawing.Drawing2D.MatrixOrder A_2) {
			matrix = A_1;
			order = A_2;
		}

		public override void Visit(GroupElement2 A_1) {
			Append(A_1);
		}

		public override void Visit(PathElement A_1) {
			Append(A_1);
		}

		private void Append(AbstractTransform A_1) {
			if (A_1.GetSettings() == null) {
				return;
			}
			// A target with no matrix receives matrix.ceyp() instead of the visitor's own matrix,
			// and the order is not used on this path.
			if (A_1.GetSettings().GetOptions() == null) {
				A_1.GetSettings().set_Matrix(matrix.ceyp());
				return;
			}
			A_1.GetSettings().GetOptions().ceyc(matrix, order);
		}
	}
}
