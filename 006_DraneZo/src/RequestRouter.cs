/*
 * Collects two handler entries by kind code, 35 for the primary and 25 for the secondary, and
 * checks filter entries against them. Activate reports through ajww when either handler is
 * missing.
 */
using System;

internal sealed class RequestRouter : TreeNodeBase, IFrameSource
{
	private StringPair3 frame;

	private ShapeLayer3 primaryHandler;

	private AnnotationHandler secondaryHandler;

	public override void ReadIdentity(ParseContext trailerDict)
	{
		frame = StringPair3.Create(trailerDict);
	}

	internal override void RegisterIdentity()
	{
		__n9b823cb2a60f4f427c8a53f5().__nf96989e882b89e4babf09917(this);
	}

	internal override void Activate()
	{
		base.Activate();
		if (primaryHandler == null || secondaryHandler == null)
		{
			ajww("cryptFilters dict or entries not found");
		}
		// Unregisters from the same object that RegisterIdentity registered with.
		__n9b823cb2a60f4f427c8a53f5().RemoveMcnListener(this);
	}

	internal override void Route(IViewportInfo key, string cryptFilterName, string cfmValue)
	{
		// The "Identity" filter is never checked. "V2" is reported when a primary handler exists.
		// "AESV2" is reported when the primary handler is missing or a secondary handler exists.
		// Any other value goes to ajwv.
		if (!"Identity".Equals(cryptFilterName))
		{
			if (cfmValue.Equals("V2"))
			{
				if (primaryHandler != null)
				{
					ajwt(key, "CFM V2 must be used with RC4 dict");
				}
				return;
			}
			if (cfmValue.Equals("AESV2"))
			{
				if (primaryHandler == null)
				{
					ajwu(key, "CFM AESV2", "CFM RC4 required");
				}
				if (secondaryHandler != null)
				{
					ajwt(key, "CFM AESV2 must be used with AES dict");
				}
				return;
			}
			ajwv(key, cryptFilterName, cfmValue);
		}
	}

	internal override void AddChild(Node10 entry)
	{
		if (entry.GetKindCode() == 35)
		{
			primaryHandler = (ShapeLayer3)entry;
		}
		else if (entry.GetKindCode() == 25)
		{
			secondaryHandler = (AnnotationHandler)entry;
		}
	}

	public StringPair3 GetFrame()
	{
		return frame;
	}

	public ShapeLayer3 GetPrimary()
	{
		return primaryHandler;
	}

	public AnnotationHandler GetSecondary()
	{
		return secondaryHandler;
	}

	public override string __n3fabb84777053298af0acb1f()
	{
		return "CryptFilter";
	}

	public override int GetKindCode()
	{
		return 24;
	}
}
