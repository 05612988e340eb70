/*
 * Abstract base whose subclasses implement the parameterless Render and Finish.
 */
using System.Resources;
using DraneZo.Operators;
using DraneZo.Text;
using DraneZo;
using DraneZo.Forms;

internal abstract class IRenderStep
{
    public abstract void Render();
    public abstract void Finish();
}
