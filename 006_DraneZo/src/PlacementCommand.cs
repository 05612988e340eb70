using DraneZo;

internal sealed class PlacementCommand : TargetResolverBase
{
   /// <summary>
   /// The current and initial placements are both read from the same margins object.
   /// </summary>
   protected override PagePlacement GetCurrentPlacement()
	{
		return aoob.GetMargins().cfhu();
	}

	protected override PagePlacement GetInitialPlacement()
	{
		return aoob.GetMargins().cfhu();
	}

	/// <summary>
	/// Nothing changes unless aooh or aooj reports blwo. With aoop, only aooo is called, on the
	/// current offset and aooj.
	/// </summary>
	public override ActionResult ApplyMovement()
	{
		if (aooh().blwo() || aooj().blwo())
		{
			if (aoop())
			{
				aooo(aoob.GetMargins().cfhu().get_Offset(), aooj());
			}
			else
			{
				// Each origin is moved only when its own flag holds. The second placement gets its
				// page size through Frame2.ykj.gexc.
				zzo origin = zzo.zzp.grfv(aoob.GetMargins().cfhu().get_Offset());
				zzo origin2 = aoob.GetMargins().cfhu().get_Offset();
				if (aooh().blwo())
				{
					origin = aooo(origin, aooh());
				}

				if (aooj().blwo())
				{
					origin2 = aooo(origin2, aooj());
				}

				aoob.GetMargins().cfhr(new PagePlacement(aoob.GetMargins().cfhu().get_PageSize(), origin), new PagePlacement(Frame2.ykj.gexc(aoob.GetMargins().cfhu().get_PageSize()), origin2));
			}
		}

		return aoor();
	}

	/// <summary>
	/// Mirrors ApplyMovement, with aooq in place of aooo and aoos as the result.
	/// </summary>
	public override ActionResult ApplyReverseMovement()
	{
		if (aooh().blwo() || aooj().blwo())
		{
			if (aoop())
			{
				aooq(aoob.GetMargins().cfhu().get_Offset(), aooj());
			}
			else
			{
				zzo origin = zzo.zzp.grfv(aoob.GetMargins().cfhu().get_Offset());
				zzo origin2 = aoob.GetMargins().cfhu().get_Offset();
				if (aooh().blwo())
				{
					origin = aooq(origin, aooh());
				}

				if (aooj().blwo())
				{
					origin2 = aooq(origin2, aooj());
				}

				aoob.GetMargins().cfhr(new PagePlacement(aoob.GetMargins().cfhu().get_PageSize(), origin), new PagePlacement(Frame2.ykj.gexc(aoob.GetMargins().cfhu().get_PageSize()), origin2));
			}
		}

		return aoos();
	}
}
