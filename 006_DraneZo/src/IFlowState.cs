/*
 * Read-only flow state exposing viewport, dash and shadow patterns, element, start and end points,
 * and offset.
 */
#pragma warning disable 1591
internal interface IFlowState
{
	IRenderState2 GetViewport();
	ITypedResource GetDashPattern();
	ITypedResource GetShadowPattern();
	RenderElement GetElement();
	FlowPoint GetStart();
	FlowPoint GetEnd();
	float GetOffset();
}
