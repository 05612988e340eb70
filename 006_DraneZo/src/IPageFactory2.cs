/*
 * Single factory method creating a ProtocolMessage from a flag and an ITransformer2.
 */
using System.Runtime.CompilerServices;
using DraneZo;
using DraneZo.Forms;
using DraneZo.Text;

internal interface IPageFactory2

{

	public abstract ProtocolMessage Create(bool flag, ITransformer2 transformer);
}
