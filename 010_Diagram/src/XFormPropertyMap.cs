/*
 * Loads XForm cells by name: ApplyPropertyName maps each of ten cell names to an Apply method,
 * which first calls one of the XForm's methods with true and then passes the matching cell to
 * ApplyValue. ResizeMode differs: its Ufe goes to ApplyFormulaError and its value is read as an
 * integer from the source. RegisterHandlers registers the same ten names with the options.
 */
using Aspose.Diagram;

	/// <summary>
	/// Provide methods for deserialization of XForm elements
	/// </summary>
	internal sealed class XFormPropertyMap : ProcessorBase
	{
    	private readonly XForm xForm;

		public XFormPropertyMap(XForm e, DisposableBase f) : base(e.agjq(), f)
		{
			this.xForm = e;
		}

		public void ApplyPropertyName(string e)
		{
			// Matching is exact and case-sensitive, as C# string switches are; an unlisted name
			// falls to default and changes nothing.
			switch (e)
			{
				case "X":
					
                    this.ApplyPinX();
                    break;
                
				case "Y":
					
                    this.ApplyPinY();
                    break;
				
				case "Width":
					
                    this.ApplyWidth();
                    break;
				
				case "Height":
					
                    this.ApplyHeight();
                    break;
				
				case "LocPinX":
					
                    this.ApplyLocPinX();
                    break;
				
				case "LocPinY":
					
                    this.ApplyLocPinY();
                    break;
				
				case "Angle":
					
                    this.ApplyAngle();
                    break;

				
				case "FlipX":
					
                    this.ApplyFlipX();
                    break;
				
				case "FlipY":
					
                    this.ApplyFlipY();
                    break;
				
				case "ResizeMode":
					
                    this.ApplyResizeMode();
                    break;
				
				default:
					break;
			}
		}

		protected void RegisterHandlers()
		{
			// The ten names match the switch cases in ApplyPropertyName one for one; a name added
			// to one list and not the other is handled by only one path.
			GetOptions().Register("X", new MethodInvoker[] { new MethodInvoker(this, "loadX()") });
			GetOptions().Register("Y", new MethodInvoker[] { new MethodInvoker(this, "loadY()") });
			GetOptions().Register("Width", new MethodInvoker[] { new MethodInvoker(this, "loadWidth()") });
			GetOptions().Register("Height", new MethodInvoker[] { new MethodInvoker(this, "loadHeight()") });
			GetOptions().Register("LocPinX", new MethodInvoker[] { new MethodInvoker(this, "loadLocPinX()") });
			GetOptions().Register("LocPinY", new MethodInvoker[] { new MethodInvoker(this, "loadLocPinY()") });
			GetOptions().Register("Angle", new MethodInvoker[] { new MethodInvoker(this, "loadAngle()") });
			GetOptions().Register("FlipX", new MethodInvoker[] { new MethodInvoker(this, "loadFlipX()") });
			GetOptions().Register("FlipY", new MethodInvoker[] { new MethodInvoker(this, "loadFlipY()") });
			GetOptions().Register("ResizeMode", new MethodInvoker[] { new MethodInvoker(this, "loadResizeMode()") });
		}
		public void ApplyPinX()
		{
			// In every Apply method the true call comes before ApplyValue, so the XForm's state
			// has already changed if ApplyValue then throws.
			xForm.agjq(true);
			ApplyValue(xForm.PinX);
		}
		public void ApplyPinY()
		{
			xForm.agjr(true);
			ApplyValue(xForm.PinY);
		}
		public void ApplyWidth()
		{
			xForm.agjs(true);
			ApplyValue(xForm.Width);
		}
		public void ApplyHeight()
		{
			xForm.agjt(true);
			ApplyValue(xForm.Height);
		}
		public void ApplyLocPinX()
		{
			xForm.agju(true);
			ApplyValue(xForm.LocPinX);
		}
		public void ApplyLocPinY()
		{
			xForm.agjv(true);
			ApplyValue(xForm.LocPinY);
		}
		public void ApplyAngle()
		{
			xForm.agjw(true);
			ApplyValue(xForm.Angle);
		}

		public void ApplyFlipX()
		{
			xForm.agjz(true);
			ApplyValue(xForm.FlipX);
		}
		public void ApplyFlipY()
		{
			xForm.agjv(true);
			ApplyValue(xForm.FlipY);
		}
		public void ApplyResizeMode()
		{
			xForm.agjx(true);
			ApplyFormulaError(xForm.ResizeMode.Ufe);
			// Casting the int to ResizeModeValue does not check it against the enum's named
			// values, so any integer read, including the int.MinValue second argument if it comes
			// back, is stored as is.
			xForm.ResizeMode.Value = (ResizeModeValue) GetSource().dsr("ResizeMode", int.MinValue);
		}
	}
