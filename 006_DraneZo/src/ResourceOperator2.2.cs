/*
 * Resolves a resource dictionary and its key, taken from the stack unless both were given to the
 * constructor. For type 3 it fills in defaults. When embedding is on, it may swap the resource for
 * a snapshot of an override or register it in the stack's bindings. It then converts the resource
 * to a FontMap. For type 1 with an ExtGState entry, it may replace that FontMap with an embedded
 * subset font. Finally it links the result into the session resources and pushes it. The fields
 * are cleared on every call, so a pair given to the constructor is used once.
 */
using System;
using System.Collections.Generic;

[global::System.Serializable]
internal sealed class ResourceOperator2 : FontEmbedder
{
	public ResourceOperator2()
	{
		if (!this.initialized)
		{
			this.InitializeParameterTypes();
			this.initialized = true;
		}
	}

	public ResourceOperator2(ConfigSection resource, NamedKey key)
	{
		if (!this.initialized)
		{
			this.InitializeParameterTypes();
			this.initialized = true;
		}
		this.resource = resource;
		this.key = key;
	}

	private void InitializeParameterTypes()
	{
		this.parameterTypes = new Type[]
		{
			typeof(DocumentItem),
			typeof(ConfigSection)
		};
	}

	public override string GetName()
	{
		return "IdentityCommand";
	}

	public override bool ThrowUnsupported(EvalStack stack)
	{
		// The pair is read from the stack only when neither field was preset; PeekAsBinding runs
		// before PopItem.
		if (this.resource == null && this.key == null)
		{
			this.resource = stack.PeekAsBinding();
			this.key = stack.PopItem();
			int type = this.resource.GetInt("Type");
			ValueList3 resourceList = this.resource.GetArray("Resources");
			ConfigSection processNode = this.resource.GetNode("Process");
			DocumentItem extGState = this.resource.GetEntryByName("ExtGState");
			if (type == 3)
			{
				DocumentItem blendMode = this.resource.GetEntryByName("BM");
				if (blendMode == null)
				{
					this.resource.SetEntryByName("BM", this.key);
				}
				// When "BM" was just filled in, blendMode is still null, so only the key's type
				// decides this test.
				if (!(blendMode is NamedKey) && !(blendMode is TextSegment6) && !(this.key is NamedKey) && !(this.key is TextSegment6))
				{
					// The generated name is "/" followed by the next sequence number, for example
					// "/7".
					string value = string.Format("/{0}", stack.NextSequence().ToString());
					this.resource.SetText("ca", value);
				}
				if (this.resource.GetEntryByName("Process") == null)
				{
					this.resource.SetEntryByName("Process", new ConfigSection(stack.IsBusy()));
				}
			}
			// Type 1 also needs IsFontObject; type 3 needs only embedding to be enabled.
			if ((type == 1 && stack.IsEmbeddingEnabled() && IsFontObject(stack)) || (type == 3 && stack.IsEmbeddingEnabled()))
			{
				ConfigSection overrideNode = FontPatcher.FindParentNode(this.key, this.resource, stack.GetOverrides());
				if (overrideNode != null)
				{
					this.resource = (ConfigSection)overrideNode.SnapshotTree(false, false);
				}
				else
				{
					ConfigSection boundNode = FontPatcher.FindParentNode(this.key, this.resource, stack.GetBindings());
					if (boundNode != null)
					{
						// A matching bound node invalidates the stack, but processing goes on.
						stack.Invalidate();
					}
					if (extGState == null)
					{
						// Only a resource without an ExtGState entry is stored in the bindings,
						// and it gets an empty Resources section if it lacks one.
						stack.GetBindings()[this.key] = this.resource;
						if (this.resource.GetEntryByName("Resources") == null)
						{
							this.resource.SetEntryByName("Resources", new ConfigSection(stack.IsBusy()));
						}
					}
				}
			}
			if (!(this.resource is FontMap))
			{
				FontMap fontMap = new FontMap(this.resource.GetEntries(), stack.IsBusy());
				// From here this.resource is the new FontMap; a binding stored above still refers
				// to the earlier object.
				this.resource = fontMap;
				if (type == 42 && extGState == null)
				{
					FontEmbedder.ApplyFontStyle(fontMap, stack);
				}
				if (type == 1 && extGState != null)
				{
					TransformedFont transformedFont = ((FontReference2)extGState).GetTransformedFont();
					List<uint> list = FontPatcher.GetUsedGlyphIndices(resourceList);
					// A subset is embedded only when Process has more than one node beyond the
					// used glyph count; for example, 10 nodes against 8 used glyphs qualifies.
					if (processNode.NodeCount() > list.Count + 1)
					{
						this.resource = EmbedSubsetFont(fontMap, transformedFont, list, resourceList, processNode, stack);
					}
				}
			}
		}
		this.SetDefaultLink(stack.GetSessionState().GetResources(), this.key, this.resource);
		stack.Push(this.resource);
		// Clearing both fields makes the next call read its pair from the stack again.
		this.resource = null;
		this.key = null;
		return true;
	}

	private bool initialized;

	private ConfigSection resource;

	private DocumentItem key;
}
