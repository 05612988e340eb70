/*
 * Applies the DeviceGray color space to a render context and creates SetGray operators tied to
 * this instance.
 */
using DraneZo.Operators;

namespace DraneZo;

internal sealed class DeviceGrayColorOperator : GraphicsOperatorBase
{
	protected override void ApplyGrayColorSpace(RenderContext resourceHandler)
	{
		ColorSpace2 deviceGray = ColorSpaceFactory.fsee(ColorSpaceKind.DeviceGray);
		resourceHandler.afde().__n0388cba12387bd70eff93995().__nc2c9377cda27db5ec0fd5f4c(deviceGray);
		// The same deviceGray instance is passed to the context, akva and akvc.
		IAttributeCollection2 attributes = akva(resourceHandler.afdh(), deviceGray);
		akvc(attributes, deviceGray, resourceHandler);
	}

	public override Operator CreateSetGrayOperator(int operatorIndex)
	{
		return new SetGray(operatorIndex, this);
	}
}
