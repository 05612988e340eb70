/*
 * Exposes the form held in aibm. Resources and style are derived from that form, and both return
 * null when there is no form.
 */
using DraneZo;

namespace DraneZo.Generator
{
	internal sealed class XFormAdapter : XObjectOperatorBase, IPdfFormHost, IDocumentNode4, IContentOperator, IMaskable, ICollectionItem, INodeContainer
	{
		public DraneZo.XForm GetForm()
		{
			return aibm;
		}

		public override DraneZo.Resources GetResources()
		{
			if (GetForm() != null)
			{
				return DraneZo.Resources.hkog(GetForm());
			}
			return null;
		}

		public override IChannelState GetStyle()
		{
			if (GetForm() != null)
			{
				return GetForm().hmso;
			}
			return null;
		}
	}
}
