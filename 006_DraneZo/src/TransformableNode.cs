/*
 * An abstract drawing node that holds its own transform matrix and an associated path node.
 * Translate, Scale and Rotate each build a new matrix and send it through Append. Append visits
 * this node with a TransformVisitor, which multiplies the matrix into the matrix of the path node
 * of each visited element or path. The default order is Prepend. AdjustPoints joins a caller's
 * matrix with this node's own matrix before handing the points to the base class.
 */
using System.Drawing;
using System.Drawing.Drawing2D;

internal abstract class TransformableNode : CompositeNode4, IDocumentHolder2
{
    protected TransformMatrix4 matrix2;
    protected GraphicsPath2 node;
    private bool readOnly;

    public virtual TransformMatrix4 GetTree()
    {
        return this.matrix2;
    }

    public virtual void SetMatrix(TransformMatrix4 matrix)
    {
        this.matrix2 = matrix;
    }

    public virtual GraphicsPath2 GetNode()
    {
        return this.node;
    }

    public virtual void SetNode(GraphicsPath2 value)
    {
        this.node = value;
    }

    public bool IsReadOnly()
    {
        return this.readOnly;
    }

    public void SetReadOnly(bool value)
    {
        this.readOnly = value;
    }

    /// <summary>
    /// When both matrices exist, the caller's matrix is cloned and then multiplied by this node's
    /// matrix, so the caller's object is left unchanged. If only one exists, that one is used. If
    /// neither exists, null goes to the base.
    /// </summary>
    public override void AdjustPoints(ref PointF start, ref PointF end, TransformMatrix4 matrix)
    {
        TransformMatrix4 combined;
        if (matrix != null && this.GetTree() != null)
        {
            combined = matrix.Clone();
            combined.Multiply(this.GetTree());
        }
        else
        {
            combined = matrix ?? this.GetTree();
        }

        base.AdjustPoints(ref start, ref end, combined);
    }

    public void Translate(float dx, float dy)
    {
        this.Translate(dx, dy, MatrixOrder.Prepend);
    }

    public void Translate(float dx, float dy, MatrixOrder order)
    {
        TransformMatrix4 matrix = new TransformMatrix4();
        matrix.Translate(dx, dy);
        // No matrix is changed here directly. The change reaches the nodes only through the
        // visitor that Append sends.
        this.Append(matrix, order);
    }

    public void Scale(float sx, float sy)
    {
        this.Scale(sx, sy, MatrixOrder.Prepend);
    }

    public void Scale(float sx, float sy, MatrixOrder order)
    {
        TransformMatrix4 matrix = new TransformMatrix4();
        matrix.Scale(sx, sy);
        this.Append(matrix, order);
    }

    public void Rotate(float angle)
    {
        this.Rotate(angle, MatrixOrder.Prepend);
    }

    public void Rotate(float angle, MatrixOrder order)
    {
        TransformMatrix4 matrix = new TransformMatrix4();
        matrix.Rotate(angle);
        this.Append(matrix, order);
    }

    public void Append(TransformMatrix4 matrix)
    {
        this.Append(matrix, MatrixOrder.Prepend);
    }

    public void Append(TransformMatrix4 matrix, MatrixOrder order)
    {
        this.Accept(new TransformVisitor(matrix, order));
    }

    private sealed class TransformVisitor : NodeVisitor8
    {
        private readonly TransformMatrix4 matrix;
        private readonly MatrixOrder order;

        public TransformVisitor(TransformMatrix4 matrix, MatrixOrder order)
        {
            this.matrix = matrix;
            this.order = order;
        }

        /// <summary>
        /// Styled elements and paths both go through Apply, and both are passed to it as
        /// TransformableNode.
        /// </summary>
        public override void EnterRwd(StyledElement3 element)
        {
            this.Apply(element);
        }

        public override void EnterPath(GraphicsPath2 path)
        {
            this.Apply(path);
        }

        /// <summary>
        /// Changes the matrix of the target's path node, not the target's own matrix. A target with
        /// no path node is skipped.
        /// </summary>
        private void Apply(TransformableNode target)
        {
            if (target.GetNode() == null)
            {
                return;
            }

            if (target.GetNode().GetTree() == null)
            {
                // The same matrix object is applied to every visited node. Cloning it keeps later
                // in-place multiplications on one node from changing the others.
                target.GetNode().SetMatrix(this.matrix.Clone());
                return;
            }

            // Multiplies in place in the order that was requested. Prepend and Append give
            // different results unless the two matrices commute.
            target.GetNode().GetTree().Multiply(this.matrix, this.order);
        }
    }
}
