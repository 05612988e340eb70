/*
 * Moves an XForm's ten transform cells between a sheet and this element. OnFinish reads name
 * tokens and routes each known name to the matching parameterless Read method, which passes true
 * to an xform method and hands the cell to Write. WriteFooter emits the same cells by name through
 * the string overloads. OnLoad and WriteHeader carry the Del value in and out.
 */
using Aspose.Diagram;
using System.Collections.Generic;

internal sealed class XFormSection : ElementBase
{
	private XForm xform;

	public XFormSection(XForm xform, DisposableBase2 parent) : base(xform.agjq(), parent)
	{
		this.xform = xform;
	}

	protected override void OnFinish()
	{
		TokenReader reader = new TokenReader();
		// Loops while eyo reports another token for the given name; a null name from ooh is
		// skipped.
		while (this.GetSheet().eyo(reader, StringTable.GetString2(-231394404)))
		{
			string name;
			if ((name = reader.ooh()) != null)
			{
				// The table is built once, on first use, in a static shared by every instance, and
				// reused afterwards.
				if (LookupTables.acaj == null)
				{
					LookupTables.acaj = new Dictionary<string, int>(10)
					{
						{
							StringTable.GetString2(-231455103),
							0
						},
						{
							StringTable.GetString2(-231455084),
							1
						},
						{
							StringTable.GetString2(-231455377),
							2
						},
						{
							StringTable.GetString2(-231455389),
							3
						},
						{
							StringTable.GetString2(-231455376),
							4
						},
						{
							StringTable.GetString2(-231455418),
							5
						},
						{
							StringTable.GetString2(-231455404),
							6
						},
						{
							StringTable.GetString2(-231455448),
							7
						},
						{
							StringTable.GetString2(-231455428),
							8
						},
						{
							StringTable.GetString2(-231455440),
							9
						}
					};
				}
				int num;
				// Names missing from the table are ignored, so an unknown cell does not stop the
				// loop.
				if (LookupTables.acaj.TryGetValue(name, out num))
				{
					switch (num)
					{
					case 0:
						this.ReadPinX();
						break;
					case 1:
						this.ReadPinY();
						break;
					case 2:
						this.ReadWidth();
						break;
					case 3:
						this.ReadHeight();
						break;
					case 4:
						this.ReadLocPinX();
						break;
					case 5:
						this.ReadLocPinY();
						break;
					case 6:
						this.ReadAngle();
						break;
					case 7:
						this.ReadFlipX();
						break;
					case 8:
						this.ReadFlipY();
						break;
					case 9:
						this.ReadResizeMode();
						break;
					}
				}
			}
		}
	}

	/// <summary>
	/// Uses the same string-table names as the lookup table, in the same order; a name changed in
	/// one place must change in the other.
	/// </summary>
	protected override void WriteFooter()
	{
		this.ReadPinX(StringTable.GetString2(-231455103));
		this.ReadPinY(StringTable.GetString2(-231455084));
		this.ReadWidth(StringTable.GetString2(-231455377));
		this.ReadHeight(StringTable.GetString2(-231455389));
		this.ReadLocPinX(StringTable.GetString2(-231455376));
		this.ReadLocPinY(StringTable.GetString2(-231455418));
		this.ReadAngle(StringTable.GetString2(-231455404));
		this.ReadFlipX(StringTable.GetString2(-231455448));
		this.ReadFlipY(StringTable.GetString2(-231455428));
		this.ReadResizeMode(StringTable.GetString2(-231455440));
	}

	protected override void OnLoad()
	{
		// The current Del value goes to eyo along with the name, and the result replaces Del.
		this.xform.Del = this.GetSheet().eyo(StringTable.GetString2(-231419205), this.xform.Del);
	}

	protected override void WriteHeader()
	{
		this.GetList().snw(StringTable.GetString2(-231419205), this.xform.Del);
	}

	public void ReadPinX()
	{
		this.xform.agjq(true);
		this.Write(this.xform.PinX);
	}

	public void ReadPinY()
	{
		this.xform.agjr(true);
		this.Write(this.xform.PinY);
	}

	public void ReadWidth()
	{
		this.xform.agjs(true);
		this.Write(this.xform.Width);
	}

	public void ReadHeight()
	{
		this.xform.agjt(true);
		this.Write(this.xform.Height);
	}

	public void ReadLocPinX()
	{
		this.xform.agju(true);
		this.Write(this.xform.LocPinX);
	}

	public void ReadLocPinY()
	{
		this.xform.agjv(true);
		this.Write(this.xform.LocPinY);
	}

	public void ReadAngle()
	{
		this.xform.agjw(true);
		this.Write(this.xform.Angle);
	}

	public void ReadFlipX()
	{
		this.xform.agjz(true);
		this.Write(this.xform.FlipX);
	}

	public void ReadFlipY()
	{
		this.xform.agka(true);
		this.Write(this.xform.FlipY);
	}

	public void ReadResizeMode()
	{
		this.xform.agjx(true);
		this.Write(this.xform.ResizeMode.Ufe);
		// ResizeMode also takes its Value from eyv after the cell is written, cast to
		// ResizeModeValue.
		this.xform.ResizeMode.Value = (ResizeModeValue)this.GetSheet().eyv();
	}

	public void ReadPinX(string name)
	{
		this.Write(name, this.xform.PinX);
	}

	public void ReadPinY(string name)
	{
		this.Write(name, this.xform.PinY);
	}

	public void ReadWidth(string name)
	{
		this.Write(name, this.xform.Width);
	}

	public void ReadHeight(string name)
	{
		this.Write(name, this.xform.Height);
	}

	public void ReadLocPinX(string name)
	{
		this.Write(name, this.xform.LocPinX);
	}

	public void ReadLocPinY(string name)
	{
		this.Write(name, this.xform.LocPinY);
	}

	public void ReadAngle(string name)
	{
		this.Write(name, this.xform.Angle);
	}

	public void ReadFlipX(string name)
	{
		this.Write(name, this.xform.FlipX);
	}

	public void ReadFlipY(string name)
	{
		this.Write(name, this.xform.FlipY);
	}

	public void ReadResizeMode(string name)
	{
		// Unlike the other named overloads, this one also passes the enum value as an int.
		this.Write(name, this.xform.ResizeMode.Ufe, (int)this.xform.ResizeMode.Value);
	}
}
