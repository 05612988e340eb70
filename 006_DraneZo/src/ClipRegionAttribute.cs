/*
 * Holds one clip-region attribute and applies it to a renderer's state, choosing Exterior clipping
 * when ffan returns 1 and Interior otherwise. ApplyClipRegion casts the renderer to
 * IContentWriter2 and runs the same steps on either a RenderState (for a ShapeNode) or a
 * TextState2. ReadAttribute and WriteAttribute load and save the stored value, the latter under
 * code 103.
 */
using Aspose.Pcl.Creader.Attr;

internal sealed class ClipRegionAttribute : AttributeHandler {
	private Attribute2 clipRegion;

	public override void ApplyClipRegion(ITextRenderer renderer) {
		IContentWriter2 writer = (IContentWriter2)renderer;
		if (writer is ShapeNode) {
			RenderState state = (RenderState)writer.__ncece4e8acc28a245d7d8088b();
			// With no stored attribute, the state is left unchanged.
			if (clipRegion != null) {
				// azrb is created here because the later steps call methods on it.
				if (state.azrb() == null) {
					state.__n671168e2ba7def87ef4e5e42();
				}
				// If this check holds and azqz is empty, the state gets null and no clip mode is
				// set.
				if (state.__n73fdad1e9d7f354e1cb0e218() && state.azqz().Count == 0) {
					state.__na5063d6427311c89a2602257(null);
					return;
				}
				state.__n019f198e64979e47c7ccfaf9();
				if (state.azqz().Count > 0) {
					state.__ncf689f6f4cd9810f2b18f419();
				}
				int mode = AttributeHandler.ffan(clipRegion);
				state.azrb().__nb4521a2424dae2c48045b43f(true);
				// Any other value from ffan, such as 0 or 2, gives Interior.
				if (mode == 1) {
					state.azrb().__nc525a3c27bb358217c2c29b5(ClipMode.Exterior);
				} else {
					state.azrb().__nc525a3c27bb358217c2c29b5(ClipMode.Interior);
				}
			}
		} else {
			// Same steps as the ShapeNode branch, against a TextState2.
			TextState2 textState = (TextState2)writer.__ncece4e8acc28a245d7d8088b();
			if (clipRegion != null) {
				if (textState.azrb() == null) {
					textState.__n671168e2ba7def87ef4e5e42();
				}
				if (textState.__n73fdad1e9d7f354e1cb0e218() && textState.azqz().Count == 0) {
					textState.__na5063d6427311c89a2602257(null);
					return;
				}
				textState.__n019f198e64979e47c7ccfaf9();
				if (textState.azqz().Count > 0) {
					textState.__ncf689f6f4cd9810f2b18f419();
				}
				int mode = AttributeHandler.ffan(clipRegion);
				textState.azrb().__nb4521a2424dae2c48045b43f(true);
				if (mode == 1) {
					textState.azrb().__nc525a3c27bb358217c2c29b5(ClipMode.Exterior);
				} else {
					textState.azrb().__nc525a3c27bb358217c2c29b5(ClipMode.Interior);
				}
			}
		}
	}

	public override string GetAttributeName() {
		return AttributeHandler.ffae(103);
	}

	public override void WriteAttribute(AttributeWriter writer) {
		AttributeHandler.ffaf(clipRegion, writer);
		writer.audf(103);
	}

	protected internal override void ReadAttribute(Attribute2 attribute) {
		// Attributes with any other name are ignored, so the stored value stays as it was.
		if (attribute.dpll() == AttrName.ClipRegion) {
			clipRegion = attribute;
		}
	}

	public Attribute2 GetClipRegion() {
		return clipRegion;
	}

	public void SetClipRegion(Attribute2 value) {
		clipRegion = value;
	}
}
