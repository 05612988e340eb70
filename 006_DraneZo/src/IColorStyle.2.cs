/// <summary>
/// COM-visible color and float opacity, each read and written through separate methods.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)][JsAccess(JsExposureKind.Full)]
internal interface IColorStyle
{System.Drawing.Color GetColor();
	void SetColor(System.Drawing.Color p0);
	float GetOpacity();
	void SetOpacity(float p0);
}
