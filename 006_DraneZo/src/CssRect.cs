/*
 * Holds a four-sided rect value built from CssValue parts, fixed at construction because every
 * side setter is private. It writes itself as rect(top right bottom left) and compares equal by
 * value type and all four sides.
 */
using System;

internal sealed class CssRect : CssValueBase
{
	private CssValue m_Top;

	private CssValue m_Right;

	private CssValue m_Bottom;

	private CssValue m_Left;

	public CssValue Top
	{
		get
		{
			return this.m_Top;
		}
		private set
		{
			this.m_Top = value;
		}
	}

	public CssValue Right
	{
		get
		{
			return this.m_Right;
		}
		private set
		{
			this.m_Right = value;
		}
	}

	public CssValue Bottom
	{
		get
		{
			return this.m_Bottom;
		}
		private set
		{
			this.m_Bottom = value;
		}
	}

	public CssValue Left
	{
		get
		{
			return this.m_Left;
		}
		private set
		{
			this.m_Left = value;
		}
	}

	public override string CSSText
	{
		get
		{
			// For sides 1px, 2px, 3px and 4px this yields "rect(1px 2px 3px 4px)".
			return "rect(" + this.Top.CSSText + " " + this.Right.CSSText + " " + this.Bottom.CSSText + " " + this.Left.CSSText + ")";
		}
		set
		{
			// Assignment is handed to CssSetterGuard.ThrowReadOnly rather than stored.
			CssSetterGuard.ThrowReadOnly();
		}
	}

	public override CssRectValue GetRectValue()
	{
		// Each call builds a new CssRectValue over the same four side objects.
		return new CssRectValue(this.Top, this.Right, this.Bottom, this.Left);
	}

	protected override bool EqualsCore(CssValue2 obj)
	{
		// Non-CssRect input gives false, the same reference gives true, and otherwise the type and
		// each side must match.
		CssRect cSS3RectValue = obj as CssRect;
		if (cSS3RectValue == null)
		{
			return false;
		}
		if ((object)this == (object)cSS3RectValue)
		{
			return true;
		}
		if (base.CSSValueType.Equals(cSS3RectValue.CSSValueType) && this.Top.Equals(cSS3RectValue.Top) && this.Left.Equals(cSS3RectValue.Left) && this.Right.Equals(cSS3RectValue.Right) && this.Bottom.Equals(cSS3RectValue.Bottom))
		{
			return true;
		}
		return false;
	}

	internal CssRect(CssValue top, CssValue right, CssValue bottom, CssValue left)
		: base(26)
	{
		this.Top = top;
		this.Right = right;
		this.Bottom = bottom;
		this.Left = left;
	}
}
