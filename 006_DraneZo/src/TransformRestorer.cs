/// <summary>
/// Runs an array operand under a saved graphics state and restores that state afterwards, in two
/// phases chosen by the restoring flag. The first phase requires an array on top of the stack and
/// saves state. It then duplicates the top binding entry and replaces the array with a restoring
/// instance, appending a disabled copy of the array after it. The restoring instance later pops the
/// binding entry, restores state and pops a timestamp.
/// </summary>
[System.Serializable]
internal sealed class TransformRestorer : ElementSet
{
    private bool restoring;
    private System.Drawing.Drawing2D.Matrix savedMatrix;
    private TransformRestorer(bool flag, System.Drawing.Drawing2D.Matrix ctm)
    {
        restoring = flag;
        savedMatrix = ctm;
    }

    public override string GetKindName() => StringDecoder2.GetString(1581233338);

    public override bool Process(ExecutionContext context)
    {
        bool flag;
        if (!restoring)
        {
            if (!context.IsTopOfType(typeof(ArrayNode)))
            {
                ProtocolMessage.SendError(context, new NameOnlyHandler());
                flag = true;
            }
            else
            {
                System.Drawing.Drawing2D.Matrix matrix = null;
                ArrayNode node = context.PeekAnb();
                // A six-element array is also read as a matrix. If its elements cannot be cast to
                // floats, the cast exception is swallowed and the matrix stays null.
                if (node.Count() == 6)
                {
                    try
                    {
                        float[] values = node.ToFloatArray();
                        matrix = new System.Drawing.Drawing2D.Matrix(values[0], values[1], values[2], values[3], values[4], values[5]);
                        if (!context.IsTopOfType(typeof(ArrayNode)))
                        {
                            ProtocolMessage.SendError(context, new NameOnlyHandler());
                            flag = true;
                            return flag;
                        }
                        node = context.PeekAnb();
                    }
                    catch (System.InvalidCastException)
                    {
                    }
                }

                context.GetCurrentScope().SaveState();
                context.GetBindingTable().Append(context.GetBindingTable().Peek());
                ArrayNode copy = (ArrayNode)node.CloneMessage();
                copy.Disable();
                context.GetValueStackView().Pop();
                ((ObjectArrayList)context.GetValueStackView()).Append(new TransformRestorer(true, matrix));
                ((ObjectArrayList)context.GetValueStackView()).Append(copy);
                flag = false;
            }
        }
        else
        {
            context.GetBindingTable().Pop();
            if (savedMatrix != null)
            {
                // The transform in effect here is captured first. The saved matrix is set before
                // state is restored, and the captured transform is passed to ApplyTransform
                // afterwards.
                System.Drawing.Drawing2D.Matrix matrix = context.GetCurrentScope().GetTransform();
                context.GetCurrentScope().SetTransform(savedMatrix);
                context.GetCurrentScope().RestoreState();
                context.GetCurrentScope().ApplyTransform(matrix);
            }
            else
                context.GetCurrentScope().RestoreState();
            context.PopTimestamp();
            flag = true;
        }

        return flag;
    }
}
