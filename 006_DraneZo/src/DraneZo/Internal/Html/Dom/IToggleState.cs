/*
 * Enabled flag and lmf state, each with get and set, plus an object tag.
 */
namespace DraneZo.Internal.Html.Dom
{
	internal interface IToggleState
	{
		bool IsEnabled();
		void SetEnabled(bool enabled);
		lmf GetState();
		void SetState(lmf state);
		object GetTag();
	}
}
