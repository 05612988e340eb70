using System;


/// <summary>
/// Provides a base class that walks an element tree and dispatches each element to its start and end handlers.
/// </summary>
internal abstract class NodeWalker : NodeVisitorBase
{
	/// <summary>
	/// Node type code for element children. It matches the DOM code for element nodes and is
	/// compared against each child's NodeType.
	/// </summary>
	private const int ElementNodeType = 1;

	/// <summary>
	/// Node type code for text children, matching the DOM code for text nodes. Children with any
	/// other type, such as comments, are passed over without a call.
	/// </summary>
	private const int TextNodeType = 3;

	/// <summary>
	/// Walks the specified element and, if its start handler allows it, its child elements and text.
	/// </summary>
	/// <param name="e">The element to walk.</param>
	public virtual void Walk(Element3 e)
	{
		// The kind is looked up once and used for both the start and the end dispatch. The end
		// handler is therefore chosen by the kind the element had on entry, even if a handler
		// changes the element before its end call. The cast to HtmlElement throws
		// InvalidCastException for an element that is not one, before any handler runs.
		hmd kind = tcl.ffkw((HtmlElement)e).bbyx;

		// This starts false so that an element whose kind matches none of the branches below gets
		// no start handler call. Its children and text are not visited, and no end handler runs
		// either, so the whole subtree under an unmatched kind is skipped, not just the element
		// itself.
		bool flag = false;

		// Kinds are tested in order and the first match wins. This chain and the end chain below
		// must list the same kinds with the same target types. A kind added to only one chain gets
		// a start call without an end call, or the reverse. Casting through object makes the
		// compiler pick the overload for that type. At run time the cast throws
		// InvalidCastException if the element is not of the type paired with its kind.
		if (ree.reu.eudo.Equals(kind))
		{
			// Its end call is the first branch of the end chain, which uses the same qbd cast.
			// Moving this branch means moving that one too, so the order of both chains stays the
			// same.
			flag = EnterNode((qbd)(object)e);
		}
		else if (ree.reu.euhp.Equals(kind))
		{
			// Like every branch in this chain, this one only records whether descent is allowed.
			// Children are visited after the whole chain, so no branch may visit them itself
			// without causing a second visit.
			flag = EnterNode((dje)(object)e);
		}
		else if (ree.reu.euhq.Equals(kind))
		{
			flag = EnterNode((tre)(object)e);
		}
		else if (ree.reu.euhr.Equals(kind))
		{
			flag = EnterNode((sin)(object)e);
		}
		else if (ree.reu.euhs.Equals(kind))
		{
			flag = EnterNode((sil)(object)e);
		}
		else if (ree.reu.euht.Equals(kind))
		{
			flag = EnterNode((qxl)(object)e);
		}
		else if (ree.reu.euhu.Equals(kind))
		{
			flag = EnterNode((jie)(object)e);
		}
		else if (ree.reu.euhv.Equals(kind))
		{
			flag = EnterNode((zyf)(object)e);
		}
		else if (ree.reu.euhw.Equals(kind))
		{
			flag = EnterNode((gvc)(object)e);
		}
		else if (ree.reu.euhx.Equals(kind))
		{
			flag = EnterNode((vvw)(object)e);
		}
		else if (ree.reu.euhy.Equals(kind))
		{
			flag = EnterNode((jyh)(object)e);
		}
		else if (ree.reu.euhz.Equals(kind))
		{
			flag = EnterNode((edj)(object)e);
		}
		else if (ree.reu.euia.Equals(kind))
		{
			flag = EnterNode((cxq)(object)e);
		}
		else if (ree.reu.euib.Equals(kind))
		{
			flag = EnterNode((qhz)(object)e);
		}
		else if (ree.reu.euic.Equals(kind))
		{
			flag = EnterNode((oyx)(object)e);
		}
		else if (ree.reu.euid.Equals(kind))
		{
			flag = EnterNode((npn)(object)e);
		}
		else if (ree.reu.euie.Equals(kind))
		{
			flag = EnterNode((ibc)(object)e);
		}
		else if (ree.reu.euif.Equals(kind))
		{
			flag = EnterNode((pkv)(object)e);
		}
		else if (ree.reu.euig.Equals(kind))
		{
			flag = EnterNode((tfo)(object)e);
		}
		else if (ree.reu.euih.Equals(kind))
		{
			flag = EnterNode((rsv)(object)e);
		}
		else if (ree.reu.euii.Equals(kind))
		{
			flag = EnterNode((yu)(object)e);
		}
		else if (ree.reu.euij.Equals(kind))
		{
			flag = EnterNode((fwg)(object)e);
		}
		else if (ree.reu.euik.Equals(kind))
		{
			flag = EnterNode((ztd)(object)e);
		}
		else if (ree.reu.euil.Equals(kind))
		{
			flag = EnterNode((tfl)(object)e);
		}
		else if (ree.reu.euim.Equals(kind))
		{
			flag = EnterNode((dko)(object)e);
		}
		else if (ree.reu.euin.Equals(kind))
		{
			flag = EnterNode((zxx)(object)e);
		}
		else if (ree.reu.euio.Equals(kind))
		{
			flag = EnterNode((jbz)(object)e);
		}
		else if (ree.reu.euip.Equals(kind))
		{
			flag = EnterNode((zyd)(object)e);
		}
		else if (ree.reu.euiq.Equals(kind))
		{
			flag = EnterNode((vsr)(object)e);
		}
		else if (ree.reu.euir.Equals(kind))
		{
			flag = EnterNode((xi)(object)e);
		}
		else if (ree.reu.euis.Equals(kind))
		{
			flag = EnterNode((gtr)(object)e);
		}
		else if (ree.reu.euit.Equals(kind))
		{
			flag = EnterNode((ali)(object)e);
		}
		else if (ree.reu.euiu.Equals(kind))
		{
			flag = EnterNode((msl)(object)e);
		}
		else if (ree.reu.euiv.Equals(kind))
		{
			flag = EnterNode((wcv)(object)e);
		}
		else if (ree.reu.euiw.Equals(kind))
		{
			flag = EnterNode((gme)(object)e);
		}
		else if (ree.reu.euix.Equals(kind))
		{
			flag = EnterNode((cvw)(object)e);
		}
		else if (ree.reu.euiy.Equals(kind))
		{
			flag = EnterNode((ehs)(object)e);
		}
		else if (ree.reu.euiz.Equals(kind))
		{
			flag = EnterNode((pkg)(object)e);
		}
		else if (ree.reu.eugo.Equals(kind))
		{
			// The eugo kind is tested here among the others. Its end branch sits at the same place
			// in the end chain, and the two must stay aligned if either is moved.
			flag = EnterNode((hmf)(object)e);
		}
		else if (ree.reu.euja.Equals(kind))
		{
			flag = EnterNode((npm)(object)e);
		}
		else if (ree.reu.eujb.Equals(kind))
		{
			flag = EnterNode((amq)(object)e);
		}
		else if (ree.reu.eujc.Equals(kind))
		{
			flag = EnterNode((vvy)(object)e);
		}
		else if (ree.reu.eujd.Equals(kind))
		{
			flag = EnterNode((hmg)(object)e);
		}
		else if (ree.reu.euje.Equals(kind))
		{
			flag = EnterNode((bit)(object)e);
		}
		else if (ree.reu.eujf.Equals(kind))
		{
			flag = EnterNode((zfx)(object)e);
		}
		else if (ree.reu.eujg.Equals(kind))
		{
			flag = EnterNode((vjh)(object)e);
		}
		else if (ree.reu.eujh.Equals(kind))
		{
			flag = EnterNode((pjm)(object)e);
		}
		else if (ree.reu.euji.Equals(kind))
		{
			flag = EnterNode((lef)(object)e);
		}
		else if (ree.reu.eujj.Equals(kind))
		{
			flag = EnterNode((izi)(object)e);
		}
		else if (ree.reu.eujk.Equals(kind))
		{
			flag = EnterNode((izs)(object)e);
		}
		else if (ree.reu.eujl.Equals(kind))
		{
			flag = EnterNode((rwu)(object)e);
		}
		else if (ree.reu.eugf.Equals(kind))
		{
			// The eugf kind pairs with the aaxm end branch in the end chain, which uses the same
			// cast.
			flag = EnterNode((aaxm)(object)e);
		}
		else if (ree.reu.eujm.Equals(kind))
		{
			flag = EnterNode((og)(object)e);
		}
		else if (ree.reu.eujn.Equals(kind))
		{
			flag = EnterNode((olp)(object)e);
		}
		else if (ree.reu.eucl.Equals(kind))
		{
			// The eucl kind pairs with the abbw end branch in the end chain, which uses the same
			// cast.
			flag = EnterNode((abbw)(object)e);
		}
		else if (ree.reu.eugt.Equals(kind))
		{
			// The SvgElement kind goes to the SvgElement overload. Its end call further down uses
			// the same cast, so a subclass overriding one should override the other to keep state
			// balanced.
			flag = EnterNode((SvgElement)(object)e);
		}
		else if (ree.reu.eujo.Equals(kind))
		{
			flag = EnterNode((hcr)(object)e);
		}
		else if (ree.reu.eujp.Equals(kind))
		{
			flag = EnterNode((frb)(object)e);
		}
		else if (ree.reu.eujq.Equals(kind))
		{
			flag = EnterNode((ddd)(object)e);
		}
		else if (ree.reu.eujr.Equals(kind))
		{
			flag = EnterNode((mbe)(object)e);
		}
		else if (ree.reu.euch.Equals(kind))
		{
			// The euch kind pairs with the nuf end branch in the end chain, which uses the same
			// cast.
			flag = EnterNode((nuf)(object)e);
		}
		else if (ree.reu.eujs.Equals(kind))
		{
			flag = EnterNode((qzf)(object)e);
		}
		else if (ree.reu.eujt.Equals(kind))
		{
			flag = EnterNode((vml)(object)e);
		}
		else if (ree.reu.euju.Equals(kind))
		{
			// This is the last start branch. A kind added after it must also be added after the
			// last end branch with the same cast. Otherwise it gets a start call with no end call,
			// or no calls at all.
			flag = EnterNode((yr)(object)e);
		}

		// Descent depends only on the value the matched start handler returned. The base handlers
		// all return true, so by default every matched element is walked into. An override returns
		// false to skip an element's content while still getting its end call.
		if (flag)
		{
			// Iterate children.
			for (Node2 childNode = e.FirstChild; childNode != null; childNode = childNode.NextSibling)
			{
				// The next sibling is read only after this child and its whole subtree have been
				// walked. A handler that adds, removes or moves nodes among these children
				// therefore changes which nodes the loop reaches next.
				if (childNode.NodeType == ElementNodeType)
				{
					// A node that reports the element type but is not an Element3 is skipped
					// without any call, and its subtree is not visited.
					Element3 childElement = childNode as Element3;

					if (childElement != null)
					{
						// Recursion depth grows with the nesting depth of the tree. In .NET a
						// stack overflow cannot be caught, so a deep enough tree ends the process
						// instead of failing this walk alone. Each child subtree is finished, end
						// handlers included, before the next sibling starts.
						Walk(childElement);
					}
				}
				else if (childNode.NodeType == TextNodeType)
				{
					// This cast is not checked the way the element case is: a node that reports
					// the text type but is not a TextNode throws InvalidCastException. Text goes
					// to the virtual Walk(TextNode), which does nothing by default, so text is
					// only seen by a subclass that overrides it.
					Walk((TextNode)(object)childNode);
				}
			}
		}

		// The end dispatch runs whether or not the start handler allowed descent. A start handler
		// that returns false still gets its matching end call, with nothing visited in between. An
		// element whose kind matched no start branch matches no branch here either, so start and
		// end calls always come in pairs or not at all.
		if (ree.reu.eudo.Equals(kind))
		{
			ExitNode((qbd)(object)e);

			// Each end branch returns once its handler has run. This keeps at most one end handler
			// per element and stops the remaining kinds from being compared.
			return;
		}

		if (ree.reu.euhp.Equals(kind))
		{
			ExitNode((dje)(object)e);

			return;
		}

		if (ree.reu.euhq.Equals(kind))
		{
			ExitNode((tre)(object)e);

			return;
		}

		if (ree.reu.euhr.Equals(kind))
		{
			ExitNode((sin)(object)e);

			return;
		}

		if (ree.reu.euhs.Equals(kind))
		{
			ExitNode((sil)(object)e);

			return;
		}

		if (ree.reu.euht.Equals(kind))
		{
			ExitNode((qxl)(object)e);

			return;
		}

		if (ree.reu.euhu.Equals(kind))
		{
			ExitNode((jie)(object)e);

			return;
		}

		if (ree.reu.euhv.Equals(kind))
		{
			ExitNode((zyf)(object)e);

			return;
		}

		if (ree.reu.euhw.Equals(kind))
		{
			ExitNode((gvc)(object)e);

			return;
		}

		if (ree.reu.euhx.Equals(kind))
		{
			ExitNode((vvw)(object)e);

			return;
		}

		if (ree.reu.euhy.Equals(kind))
		{
			ExitNode((jyh)(object)e);

			return;
		}

		if (ree.reu.euhz.Equals(kind))
		{
			ExitNode((edj)(object)e);

			return;
		}

		if (ree.reu.euia.Equals(kind))
		{
			ExitNode((cxq)(object)e);

			return;
		}

		if (ree.reu.euib.Equals(kind))
		{
			ExitNode((qhz)(object)e);

			return;
		}

		if (ree.reu.euic.Equals(kind))
		{
			ExitNode((oyx)(object)e);

			return;
		}

		if (ree.reu.euid.Equals(kind))
		{
			ExitNode((npn)(object)e);

			return;
		}

		if (ree.reu.euie.Equals(kind))
		{
			ExitNode((ibc)(object)e);

			return;
		}

		if (ree.reu.euif.Equals(kind))
		{
			ExitNode((pkv)(object)e);

			return;
		}

		if (ree.reu.euig.Equals(kind))
		{
			ExitNode((tfo)(object)e);

			return;
		}

		if (ree.reu.euih.Equals(kind))
		{
			ExitNode((rsv)(object)e);

			return;
		}

		if (ree.reu.euii.Equals(kind))
		{
			ExitNode((yu)(object)e);

			return;
		}

		if (ree.reu.euij.Equals(kind))
		{
			ExitNode((fwg)(object)e);

			return;
		}

		if (ree.reu.euik.Equals(kind))
		{
			ExitNode((ztd)(object)e);

			return;
		}

		if (ree.reu.euil.Equals(kind))
		{
			ExitNode((tfl)(object)e);

			return;
		}

		if (ree.reu.euim.Equals(kind))
		{
			ExitNode((dko)(object)e);

			return;
		}

		if (ree.reu.euin.Equals(kind))
		{
			ExitNode((zxx)(object)e);

			return;
		}

		if (ree.reu.euio.Equals(kind))
		{
			ExitNode((jbz)(object)e);

			return;
		}

		if (ree.reu.euip.Equals(kind))
		{
			ExitNode((zyd)(object)e);

			return;
		}

		if (ree.reu.euiq.Equals(kind))
		{
			ExitNode((vsr)(object)e);

			return;
		}

		if (ree.reu.euir.Equals(kind))
		{
			ExitNode((xi)(object)e);

			return;
		}

		if (ree.reu.euis.Equals(kind))
		{
			ExitNode((gtr)(object)e);

			return;
		}

		if (ree.reu.euit.Equals(kind))
		{
			ExitNode((ali)(object)e);

			return;
		}

		if (ree.reu.euiu.Equals(kind))
		{
			ExitNode((msl)(object)e);

			return;
		}

		if (ree.reu.euiv.Equals(kind))
		{
			ExitNode((wcv)(object)e);

			return;
		}

		if (ree.reu.euiw.Equals(kind))
		{
			ExitNode((gme)(object)e);

			return;
		}

		if (ree.reu.euix.Equals(kind))
		{
			ExitNode((cvw)(object)e);

			return;
		}

		if (ree.reu.euiy.Equals(kind))
		{
			ExitNode((ehs)(object)e);

			return;
		}

		if (ree.reu.euiz.Equals(kind))
		{
			ExitNode((pkg)(object)e);

			return;
		}

		if (ree.reu.eugo.Equals(kind))
		{
			ExitNode((hmf)(object)e);

			return;
		}

		if (ree.reu.euja.Equals(kind))
		{
			ExitNode((npm)(object)e);

			return;
		}

		if (ree.reu.eujb.Equals(kind))
		{
			ExitNode((amq)(object)e);

			return;
		}

		if (ree.reu.eujc.Equals(kind))
		{
			ExitNode((vvy)(object)e);

			return;
		}

		if (ree.reu.eujd.Equals(kind))
		{
			ExitNode((hmg)(object)e);

			return;
		}

		if (ree.reu.euje.Equals(kind))
		{
			ExitNode((bit)(object)e);

			return;
		}

		if (ree.reu.eujf.Equals(kind))
		{
			ExitNode((zfx)(object)e);

			return;
		}

		if (ree.reu.eujg.Equals(kind))
		{
			ExitNode((vjh)(object)e);

			return;
		}

		if (ree.reu.eujh.Equals(kind))
		{
			ExitNode((pjm)(object)e);

			return;
		}

		if (ree.reu.euji.Equals(kind))
		{
			ExitNode((lef)(object)e);

			return;
		}

		if (ree.reu.eujj.Equals(kind))
		{
			ExitNode((izi)(object)e);

			return;
		}

		if (ree.reu.eujk.Equals(kind))
		{
			ExitNode((izs)(object)e);

			return;
		}

		if (ree.reu.eujl.Equals(kind))
		{
			ExitNode((rwu)(object)e);

			return;
		}

		if (ree.reu.eugf.Equals(kind))
		{
			ExitNode((aaxm)(object)e);

			return;
		}

		if (ree.reu.eujm.Equals(kind))
		{
			ExitNode((og)(object)e);

			return;
		}

		if (ree.reu.eujn.Equals(kind))
		{
			ExitNode((olp)(object)e);

			return;
		}

		if (ree.reu.eucl.Equals(kind))
		{
			ExitNode((abbw)(object)e);

			return;
		}

		if (ree.reu.eugt.Equals(kind))
		{
			// This pairs with the SvgElement start branch above, so both calls receive the same
			// element typed the same way.
			ExitNode((SvgElement)(object)e);

			return;
		}

		if (ree.reu.eujo.Equals(kind))
		{
			ExitNode((hcr)(object)e);

			return;
		}

		if (ree.reu.eujp.Equals(kind))
		{
			ExitNode((frb)(object)e);

			return;
		}

		if (ree.reu.eujq.Equals(kind))
		{
			ExitNode((ddd)(object)e);

			return;
		}

		if (ree.reu.eujr.Equals(kind))
		{
			ExitNode((mbe)(object)e);

			return;
		}

		if (ree.reu.euch.Equals(kind))
		{
			ExitNode((nuf)(object)e);

			return;
		}

		if (ree.reu.eujs.Equals(kind))
		{
			ExitNode((qzf)(object)e);

			return;
		}

		if (ree.reu.eujt.Equals(kind))
		{
			ExitNode((vml)(object)e);

			return;
		}

		if (ree.reu.euju.Equals(kind))
		{
			// This is the last end branch. Reaching the method's closing brace without a return
			// means no kind matched, which also means no start handler ran for this element.
			ExitNode((yr)(object)e);

			return;
		}
	}

	/// <summary>
	/// Visits the specified text node.
	/// </summary>
	/// <param name="textNode">The text node to visit.</param>
	public virtual void Walk(TextNode textNode)
	{
		// Do nothing.
	}

	/// <summary>
	/// Processes the start of the element. Returns false if further processing of its content should be skipped.
	/// </summary>
	/// <returns>Returns false if further processing of its content should be skipped.</returns>
	protected virtual bool EnterNode(jyh v)
	{
		// Do nothing.
		return true;
	}

	/// <summary>
	/// Processes the end of the element.
	/// </summary>
	protected virtual void ExitNode(jyh v)
	{
		// Do nothing.
	}

	/// <summary>
	/// Processes the start of the element. Returns false if further processing of its content should be skipped.
	/// </summary>
	/// <returns>Returns false if further processing of its content should be skipped.</returns>
	protected virtual bool EnterNode(edj v)
	{
		// Do nothing.
		return true;
	}

	/// <summary>
	/// Processes the end of the element.
	/// </summary>
	protected virtual void ExitNode(edj v)
	{
		// Do nothing.
	}

	/// <summary>
	/// Processes the start of the element. Returns false if further processing of its content should be skipped.
	/// </summary>
	/// <returns>Returns false if further processing of its content should be skipped.</returns>
	protected virtual bool EnterNode(cxq v)
	{
		// Do nothing.
		return true;
	}

	/// <summary>
	/// Processes the end of the element.
	/// </summary>
	protected virtual void ExitNode(cxq v)
	{
		// Do nothing.
	}

	/// <summary>
	/// Processes the start of the element. Returns false if further processing of its content should be skipped.
	/// </summary>
	/// <returns>Returns false if further processing of its content should be skipped.</returns>
	protected virtual bool EnterNode(qhz v)
	{
		// Do nothing.
		return true;
	}

	/// <summary>
	/// Processes the end of the element.
	/// </summary>
	protected virtual void ExitNode(qhz v)
	{
		// Do nothing.
	}

	/// <summary>
	/// Processes the start of the element. Returns false if further processing of its content should be skipped.
	/// </summary>
	/// <returns>Returns false if further processing of its content should be skipped.</returns>
	protected virtual bool EnterNode(oyx v)
	{
		// Do nothing.
		return true;
	}

	/// <summary>
	/// Processes the end of the element.
	/// </summary>
	protected virtual void ExitNode(oyx v)
	{
		// Do nothing.
	}

	/// <summary>
	/// Processes the start of the element. Returns false if further processing of its content should be skipped.
	/// </summary>
	/// <returns>Returns false if further processing of its content should be skipped.</returns>
	protected virtual bool EnterNode(npn v)
	{
		// Do nothing.
		return true;
	}

	/// <summary>
	/// Processes the end of the element.
	/// </summary>
	protected virtual void ExitNode(npn v)
	{
		// Do nothing.
	}

	/// <summary>
	/// Processes the start of the element. Returns false if further processing of its content should be skipped.
	/// </summary>
	/// <returns>Returns false if further processing of its content should be skipped.</returns>
	protected virtual bool EnterNode(ibc v)
	{
		// Do nothing.
		return true;
	}

	/// <summary>
	/// Processes the end of the element.
	/// </summary>
	protected virtual void ExitNode(ibc v)
	{
		// Do nothing.
	}

	/// <summary>
	/// Processes the start of the element. Returns false if further processing of its content should be skipped.
	/// </summary>
	/// <returns>Returns false if further processing of its content should be skipped.</returns>
	protected virtual bool EnterNode(pkv v)
	{
		// Do nothing.
		return true;
	}

	/// <summary>
	/// Processes the end of the element.
	/// </summary>
	protected virtual void ExitNode(pkv v)
	{
		// Do nothing.
	}

	/// <summary>
	/// Processes the start of the element. Returns false if further processing of its content should be skipped.
	/// </summary>
	/// <returns>Returns false if further processing of its content should be skipped.</returns>
	protected virtual bool EnterNode(tfo v)
	{
		// Do nothing.
		return true;
	}

	/// <summary>
	/// Processes the end of the element.
	/// </summary>
	protected virtual void ExitNode(tfo v)
	{
		// Do nothing.
	}

	/// <summary>
	/// Processes the start of the element. Returns false if further processing of its content should be skipped.
	/// </summary>
	/// <returns>Returns false if further processing of its content should be skipped.</returns>
	protected virtual bool EnterNode(rsv v)
	{
		// Do nothing.
		return true;
	}

	/// <summary>
	/// Processes the end of the element.
	/// </summary>
	protected virtual void ExitNode(rsv v)
	{
		// Do nothing.
	}

	/// <summary>
	/// Processes the start of the element. Returns false if further processing of its content should be skipped.
	/// </summary>
	/// <returns>Returns false if further processing of its content should be skipped.</returns>
	protected virtual bool EnterNode(yu v)
	{
		// Do nothing.
		return true;
	}

	/// <summary>
	/// Processes the end of the element.
	/// </summary>
	protected virtual void ExitNode(yu v)
	{
		// Do nothing.
	}

	/// <summary>
	/// Processes the start of the element. Returns false if further processing of its content should be skipped.
	/// </summary>
	/// <returns>Returns false if further processing of its content should be skipped.</returns>
	protected virtual bool EnterNode(fwg v)
	{
		// Do nothing.
		return true;
	}

	/// <summary>
	/// Processes the end of the element.
	/// </summary>
	protected virtual void ExitNode(fwg v)
	{
		// Do nothing.
	}

	/// <summary>
	/// Processes the start of the element. Returns false if further processing of its content should be skipped.
	/// </summary>
	/// <returns>Returns false if further processing of its content should be skipped.</returns>
	protected virtual bool EnterNode(ztd v)
	{
		// Do nothing.
		return true;
	}

	/// <summary>
	/// Processes the end of the element.
	/// </summary>
	protected virtual void ExitNode(ztd v)
	{
		// Do nothing.
	}

	/// <summary>
	/// Processes the start of the element. Returns false if further processing of its content should be skipped.
	/// </summary>
	/// <returns>Returns false if further processing of its content should be skipped.</returns>
	protected virtual bool EnterNode(tfl v)
	{
		// Do nothing.
		return true;
	}

	/// <summary>
	/// Processes the end of the element.
	/// </summary>
	protected virtual void ExitNode(tfl v)
	{
		// Do nothing.
	}

	/// <summary>
	/// Processes the start of the element. Returns false if further processing of its content should be skipped.
	/// </summary>
	/// <returns>Returns false if further processing of its content should be skipped.</returns>
	protected virtual bool EnterNode(dko v)
	{
		// Do nothing.
		return true;
	}

	/// <summary>
	/// Processes the end of the element.
	/// </summary>
	protected virtual void ExitNode(dko v)
	{
		// Do nothing.
	}

	/// <summary>
	/// Processes the start of the element. Returns false if further processing of its content should be skipped.
	/// </summary>
	/// <returns>Returns false if further processing of its content should be skipped.</returns>
	protected virtual bool EnterNode(zxx v)
	{
		// Do nothing.
		return true;
	}

	/// <summary>
	/// Processes the end of the element.
	/// </summary>
	protected virtual void ExitNode(zxx v)
	{
		// Do nothing.
	}

	/// <summary>
	/// Processes the start of the element. Returns false if further processing of its content should be skipped.
	/// </summary>
	/// <returns>Returns false if further processing of its content should be skipped.</returns>
	protected virtual bool EnterNode(jbz v)
	{
		// Do nothing.
		return true;
	}

	/// <summary>
	/// Processes the end of the element.
	/// </summary>
	protected virtual void ExitNode(jbz v)
	{
		// Do nothing.
	}

	/// <summary>
	/// Processes the start of the element. Returns false if further processing of its content should be skipped.
	/// </summary>
	/// <returns>Returns false if further processing of its content should be skipped.</returns>
	protected virtual bool EnterNode(zyd v)
	{
		// Do nothing.
		return true;
	}

	/// <summary>
	/// Processes the end of the element.
	/// </summary>
	protected virtual void ExitNode(zyd v)
	{
		// Do nothing.
	}

	/// <summary>
	/// Processes the start of the element. Returns false if further processing of its content should be skipped.
	/// </summary>
	/// <returns>Returns false if further processing of its content should be skipped.</returns>
	protected virtual bool EnterNode(vsr v)
	{
		// Do nothing.
		return true;
	}

	/// <summary>
	/// Processes the end of the element.
	/// </summary>
	protected virtual void ExitNode(vsr v)
	{
		// Do nothing.
	}

	/// <summary>
	/// Processes the start of the element. Returns false if further processing of its content should be skipped.
	/// </summary>
	/// <returns>Returns false if further processing of its content should be skipped.</returns>
	protected virtual bool EnterNode(xi v)
	{
		// Do nothing.
		return true;
	}

	/// <summary>
	/// Processes the end of the element.
	/// </summary>
	protected virtual void ExitNode(xi v)
	{
		// Do nothing.
	}

	/// <summary>
	/// Processes the start of the element. Returns false if further processing of its content should be skipped.
	/// </summary>
	/// <returns>Returns false if further processing of its content should be skipped.</returns>
	protected virtual bool EnterNode(gtr v)
	{
		// Do nothing.
		return true;
	}

	/// <summary>
	/// Processes the end of the element.
	/// </summary>
	protected virtual void ExitNode(gtr v)
	{
		// Do nothing.
	}

	/// <summary>
	/// Processes the start of the element. Returns false if further processing of its content should be skipped.
	/// </summary>
	/// <returns>Returns false if further processing of its content should be skipped.</returns>
	protected virtual bool EnterNode(ali v)
	{
		// Do nothing.
		return true;
	}

	/// <summary>
	/// Processes the end of the element.
	/// </summary>
	protected virtual void ExitNode(ali v)
	{
		// Do nothing.
	}

	/// <summary>
	/// Processes the start of the element. Returns false if further processing of its content should be skipped.
	/// </summary>
	/// <returns>Returns false if further processing of its content should be skipped.</returns>
	protected virtual bool EnterNode(msl v)
	{
		// Do nothing.
		return true;
	}

	/// <summary>
	/// Processes the end of the element.
	/// </summary>
	protected virtual void ExitNode(msl v)
	{
		// Do nothing.
	}

	/// <summary>
	/// Processes the start of the element. Returns false if further processing of its content should be skipped.
	/// </summary>
	/// <returns>Returns false if further processing of its content should be skipped.</returns>
	protected virtual bool EnterNode(wcv v)
	{
		// Do nothing.
		return true;
	}

	/// <summary>
	/// Processes the end of the element.
	/// </summary>
	protected virtual void ExitNode(wcv v)
	{
		// Do nothing.
	}

	/// <summary>
	/// Processes the start of the element. Returns false if further processing of its content should be skipped.
	/// </summary>
	/// <returns>Returns false if further processing of its content should be skipped.</returns>
	protected virtual bool EnterNode(gme v)
	{
		// Do nothing.
		return true;
	}

	/// <summary>
	/// Processes the end of the element.
	/// </summary>
	protected virtual void ExitNode(gme v)
	{
		// Do nothing.
	}

	/// <summary>
	/// Processes the start of the element. Returns false if further processing of its content should be skipped.
	/// </summary>
	/// <returns>Returns false if further processing of its content should be skipped.</returns>
	protected virtual bool EnterNode(qbd v)
	{
		// Do nothing.
		return true;
	}

	/// <summary>
	/// Processes the end of the element.
	/// </summary>
	protected virtual void ExitNode(qbd v)
	{
		// Do nothing.
	}

	/// <summary>
	/// Processes the start of the element. Returns false if further processing of its content should be skipped.
	/// </summary>
	/// <returns>Returns false if further processing of its content should be skipped.</returns>
	protected virtual bool EnterNode(dje v)
	{
		// Do nothing.
		return true;
	}

	/// <summary>
	/// Processes the end of the element.
	/// </summary>
	protected virtual void ExitNode(dje v)
	{
		// Do nothing.
	}

	/// <summary>
	/// Processes the start of the element. Returns false if further processing of its content should be skipped.
	/// </summary>
	/// <returns>Returns false if further processing of its content should be skipped.</returns>
	protected virtual bool EnterNode(tre v)
	{
		// Do nothing.
		return true;
	}

	/// <summary>
	/// Processes the end of the element.
	/// </summary>
	protected virtual void ExitNode(tre v)
	{
		// Do nothing.
	}

	/// <summary>
	/// Processes the start of the element. Returns false if further processing of its content should be skipped.
	/// </summary>
	/// <returns>Returns false if further processing of its content should be skipped.</returns>
	protected virtual bool EnterNode(sin v)
	{
		// Do nothing.
		return true;
	}

	/// <summary>
	/// Processes the end of the element.
	/// </summary>
	protected virtual void ExitNode(sin v)
	{
		// Do nothing.
	}

	/// <summary>
	/// Processes the start of the element. Returns false if further processing of its content should be skipped.
	/// </summary>
	/// <returns>Returns false if further processing of its content should be skipped.</returns>
	protected virtual bool EnterNode(kym v)
	{
		// Do nothing.
		return true;
	}

	/// <summary>
	/// Processes the end of the element.
	/// </summary>
	protected virtual void ExitNode(kym v)
	{
		// Do nothing.
	}

	/// <summary>
	/// Processes the start of the element. Returns false if further processing of its content should be skipped.
	/// </summary>
	/// <returns>Returns false if further processing of its content should be skipped.</returns>
	protected virtual bool EnterNode(sil v)
	{
		// Do nothing.
		return true;
	}

	/// <summary>
	/// Processes the end of the element.
	/// </summary>
	protected virtual void ExitNode(sil v)
	{
		// Do nothing.
	}

	/// <summary>
	/// Processes the start of the element. Returns false if further processing of its content should be skipped.
	/// </summary>
	/// <returns>Returns false if further processing of its content should be skipped.</returns>
	protected virtual bool EnterNode(qxl v)
	{
		// Do nothing.
		return true;
	}

	/// <summary>
	/// Processes the end of the element.
	/// </summary>
	protected virtual void ExitNode(qxl v)
	{
		// Do nothing.
	}

	/// <summary>
	/// Processes the start of the element. Returns false if further processing of its content should be skipped.
	/// </summary>
	/// <returns>Returns false if further processing of its content should be skipped.</returns>
	protected virtual bool EnterNode(sxd v)
	{
		// Do nothing.
		return true;
	}

	/// <summary>
	/// Processes the end of the element.
	/// </summary>
	protected virtual void ExitNode(sxd v)
	{
		// Do nothing.
	}

	/// <summary>
	/// Processes the start of the element. Returns false if further processing of its content should be skipped.
	/// </summary>
	/// <returns>Returns false if further processing of its content should be skipped.</returns>
	protected virtual bool EnterNode(jie v)
	{
		// Do nothing.
		return true;
	}

	/// <summary>
	/// Processes the end of the element.
	/// </summary>
	protected virtual void ExitNode(jie v)
	{
		// Do nothing.
	}

	/// <summary>
	/// Processes the start of the element. Returns false if further processing of its content should be skipped.
	/// </summary>
	/// <returns>Returns false if further processing of its content should be skipped.</returns>
	protected virtual bool EnterNode(zyf v)
	{
		// Do nothing.
		return true;
	}

	/// <summary>
	/// Processes the end of the element.
	/// </summary>
	protected virtual void ExitNode(zyf v)
	{
		// Do nothing.
	}

	/// <summary>
	/// Processes the start of the element. Returns false if further processing of its content should be skipped.
	/// </summary>
	/// <returns>Returns false if further processing of its content should be skipped.</returns>
	protected virtual bool EnterNode(gvc v)
	{
		// Do nothing.
		return true;
	}

	/// <summary>
	/// Processes the end of the element.
	/// </summary>
	protected virtual void ExitNode(gvc v)
	{
		// Do nothing.
	}

	/// <summary>
	/// Processes the start of the element. Returns false if further processing of its content should be skipped.
	/// </summary>
	/// <returns>Returns false if further processing of its content should be skipped.</returns>
	protected virtual bool EnterNode(vvw v)
	{
		// Do nothing.
		return true;
	}

	/// <summary>
	/// Processes the end of the element.
	/// </summary>
	protected virtual void ExitNode(vvw v)
	{
		// Do nothing.
	}

	/// <summary>
	/// Processes the start of the element. Returns false if further processing of its content should be skipped.
	/// </summary>
	/// <returns>Returns false if further processing of its content should be skipped.</returns>
	protected virtual bool EnterNode(cvw v)
	{
		// Do nothing.
		return true;
	}

	/// <summary>
	/// Processes the end of the element.
	/// </summary>
	protected virtual void ExitNode(cvw v)
	{
		// Do nothing.
	}

	/// <summary>
	/// Processes the start of the element. Returns false if further processing of its content should be skipped.
	/// </summary>
	/// <returns>Returns false if further processing of its content should be skipped.</returns>
	protected virtual bool EnterNode(ehs v)
	{
		// Do nothing.
		return true;
	}

	/// <summary>
	/// Processes the end of the element.
	/// </summary>
	protected virtual void ExitNode(ehs v)
	{
		// Do nothing.
	}

	/// <summary>
	/// Processes the start of the element. Returns false if further processing of its content should be skipped.
	/// </summary>
	/// <returns>Returns false if further processing of its content should be skipped.</returns>
	protected virtual bool EnterNode(pkg v)
	{
		// Do nothing.
		return true;
	}

	/// <summary>
	/// Processes the end of the element.
	/// </summary>
	protected virtual void ExitNode(pkg v)
	{
		// Do nothing.
	}

	/// <summary>
	/// Processes the start of the element. Returns false if further processing of its content should be skipped.
	/// </summary>
	/// <returns>Returns false if further processing of its content should be skipped.</returns>
	protected virtual bool EnterNode(rrd v)
	{
		// Do nothing.
		return true;
	}

	/// <summary>
	/// Processes the end of the element.
	/// </summary>
	protected virtual void ExitNode(rrd v)
	{
		// Do nothing.
	}

	/// <summary>
	/// Processes the start of the element. Returns false if further processing of its content should be skipped.
	/// </summary>
	/// <returns>Returns false if further processing of its content should be skipped.</returns>
	protected virtual bool EnterNode(ulb v)
	{
		// Do nothing.
		return true;
	}

	/// <summary>
	/// Processes the end of the element.
	/// </summary>
	protected virtual void ExitNode(ulb v)
	{
		// Do nothing.
	}

	/// <summary>
	/// Processes the start of the element. Returns false if further processing of its content should be skipped.
	/// </summary>
	/// <returns>Returns false if further processing of its content should be skipped.</returns>
	protected virtual bool EnterNode(SvgGraphicsElement v)
	{
		// Do nothing.
		return true;
	}

	/// <summary>
	/// Processes the end of the element.
	/// </summary>
	protected virtual void ExitNode(SvgGraphicsElement v)
	{
		// Do nothing.
	}

	/// <summary>
	/// Processes the start of the element. Returns false if further processing of its content should be skipped.
	/// </summary>
	/// <returns>Returns false if further processing of its content should be skipped.</returns>
	protected virtual bool EnterNode(hmf v)
	{
		// Do nothing.
		return true;
	}

	/// <summary>
	/// Processes the end of the element.
	/// </summary>
	protected virtual void ExitNode(hmf v)
	{
		// Do nothing.
	}

	/// <summary>
	/// Processes the start of the element. Returns false if further processing of its content should be skipped.
	/// </summary>
	/// <returns>Returns false if further processing of its content should be skipped.</returns>
	protected virtual bool EnterNode(amq v)
	{
		// Do nothing.
		return true;
	}

	/// <summary>
	/// Processes the end of the element.
	/// </summary>
	protected virtual void ExitNode(amq v)
	{
		// Do nothing.
	}

	/// <summary>
	/// Processes the start of the element. Returns false if further processing of its content should be skipped.
	/// </summary>
	/// <returns>Returns false if further processing of its content should be skipped.</returns>
	protected virtual bool EnterNode(npm v)
	{
		// Do nothing.
		return true;
	}

	/// <summary>
	/// Processes the end of the element.
	/// </summary>
	protected virtual void ExitNode(npm v)
	{
		// Do nothing.
	}

	/// <summary>
	/// Processes the start of the element. Returns false if further processing of its content should be skipped.
	/// </summary>
	/// <returns>Returns false if further processing of its content should be skipped.</returns>
	protected virtual bool EnterNode(vvy v)
	{
		// Do nothing.
		return true;
	}

	/// <summary>
	/// Processes the end of the element.
	/// </summary>
	protected virtual void ExitNode(vvy v)
	{
		// Do nothing.
	}

	/// <summary>
	/// Processes the start of the element. Returns false if further processing of its content should be skipped.
	/// </summary>
	/// <returns>Returns false if further processing of its content should be skipped.</returns>
	protected virtual bool EnterNode(hmg v)
	{
		// Do nothing.
		return true;
	}

	/// <summary>
	/// Processes the end of the element.
	/// </summary>
	protected virtual void ExitNode(hmg v)
	{
		// Do nothing.
	}

	/// <summary>
	/// Processes the start of the element. Returns false if further processing of its content should be skipped.
	/// </summary>
	/// <returns>Returns false if further processing of its content should be skipped.</returns>
	protected virtual bool EnterNode(bit v)
	{
		// Do nothing.
		return true;
	}

	/// <summary>
	/// Processes the end of the element.
	/// </summary>
	protected virtual void ExitNode(bit v)
	{
		// Do nothing.
	}

	/// <summary>
	/// Processes the start of the element. Returns false if further processing of its content should be skipped.
	/// </summary>
	/// <returns>Returns false if further processing of its content should be skipped.</returns>
	protected virtual bool EnterNode(zfx v)
	{
		// Do nothing.
		return true;
	}

	/// <summary>
	/// Processes the end of the element.
	/// </summary>
	protected virtual void ExitNode(zfx v)
	{
		// Do nothing.
	}

	/// <summary>
	/// Processes the start of the element. Returns false if further processing of its content should be skipped.
	/// </summary>
	/// <returns>Returns false if further processing of its content should be skipped.</returns>
	protected virtual bool EnterNode(vjh v)
	{
		// Do nothing.
		return true;
	}

	/// <summary>
	/// Processes the end of the element.
	/// </summary>
	protected virtual void ExitNode(vjh v)
	{
		// Do nothing.
	}

	/// <summary>
	/// Processes the start of the element. Returns false if further processing of its content should be skipped.
	/// </summary>
	/// <returns>Returns false if further processing of its content should be skipped.</returns>
	protected virtual bool EnterNode(pjm v)
	{
		// Do nothing.
		return true;
	}

	/// <summary>
	/// Processes the end of the element.
	/// </summary>
	protected virtual void ExitNode(pjm v)
	{
		// Do nothing.
	}

	/// <summary>
	/// Processes the start of the element. Returns false if further processing of its content should be skipped.
	/// </summary>
	/// <returns>Returns false if further processing of its content should be skipped.</returns>
	protected virtual bool EnterNode(lef v)
	{
		// Do nothing.
		return true;
	}

	/// <summary>
	/// Processes the end of the element.
	/// </summary>
	protected virtual void ExitNode(lef v)
	{
		// Do nothing.
	}

	/// <summary>
	/// Processes the start of the element. Returns false if further processing of its content should be skipped.
	/// </summary>
	/// <returns>Returns false if further processing of its content should be skipped.</returns>
	protected virtual bool EnterNode(izi v)
	{
		// Do nothing.
		return true;
	}

	/// <summary>
	/// Processes the end of the element.
	/// </summary>
	protected virtual void ExitNode(izi v)
	{
		// Do nothing.
	}

	/// <summary>
	/// Processes the start of the element. Returns false if further processing of its content should be skipped.
	/// </summary>
	/// <returns>Returns false if further processing of its content should be skipped.</returns>
	protected virtual bool EnterNode(izs v)
	{
		// Do nothing.
		return true;
	}

	/// <summary>
	/// Processes the end of the element.
	/// </summary>
	protected virtual void ExitNode(izs v)
	{
		// Do nothing.
	}

	/// <summary>
	/// Processes the start of the element. Returns false if further processing of its content should be skipped.
	/// </summary>
	/// <returns>Returns false if further processing of its content should be skipped.</returns>
	protected virtual bool EnterNode(rwu v)
	{
		// Do nothing.
		return true;
	}

	/// <summary>
	/// Processes the end of the element.
	/// </summary>
	protected virtual void ExitNode(rwu v)
	{
		// Do nothing.
	}

	/// <summary>
	/// Processes the start of the element. Returns false if further processing of its content should be skipped.
	/// </summary>
	/// <returns>Returns false if further processing of its content should be skipped.</returns>
	protected virtual bool EnterNode(aaxm v)
	{
		// Do nothing.
		return true;
	}

	/// <summary>
	/// Processes the end of the element.
	/// </summary>
	protected virtual void ExitNode(aaxm v)
	{
		// Do nothing.
	}

	/// <summary>
	/// Processes the start of the element. Returns false if further processing of its content should be skipped.
	/// </summary>
	/// <returns>Returns false if further processing of its content should be skipped.</returns>
	protected virtual bool EnterNode(og v)
	{
		// Do nothing.
		return true;
	}

	/// <summary>
	/// Processes the end of the element.
	/// </summary>
	protected virtual void ExitNode(og v)
	{
		// Do nothing.
	}

	/// <summary>
	/// Processes the start of the element. Returns false if further processing of its content should be skipped.
	/// </summary>
	/// <returns>Returns false if further processing of its content should be skipped.</returns>
	protected virtual bool EnterNode(olp v)
	{
		// Do nothing.
		return true;
	}

	/// <summary>
	/// Processes the end of the element.
	/// </summary>
	protected virtual void ExitNode(olp v)
	{
		// Do nothing.
	}

	/// <summary>
	/// Processes the start of the element. Returns false if further processing of its content should be skipped.
	/// </summary>
	/// <returns>Returns false if further processing of its content should be skipped.</returns>
	protected virtual bool EnterNode(abbw v)
	{
		// Do nothing.
		return true;
	}

	/// <summary>
	/// Processes the end of the element.
	/// </summary>
	protected virtual void ExitNode(abbw v)
	{
		// Do nothing.
	}

	/// <summary>
	/// Processes the start of the SVG element. Returns false if further processing of its content should be skipped.
	/// </summary>
	/// <returns>Returns false if further processing of its content should be skipped.</returns>
	protected virtual bool EnterNode(SvgElement v)
	{
		// Do nothing.
		return true;
	}

	/// <summary>
	/// Processes the end of the SVG element.
	/// </summary>
	protected virtual void ExitNode(SvgElement v)
	{
		// Do nothing.
	}

	/// <summary>
	/// Processes the start of the element. Returns false if further processing of its content should be skipped.
	/// </summary>
	/// <returns>Returns false if further processing of its content should be skipped.</returns>
	protected virtual bool EnterNode(hcr v)
	{
		// Do nothing.
		return true;
	}

	/// <summary>
	/// Processes the end of the element.
	/// </summary>
	protected virtual void ExitNode(hcr v)
	{
		// Do nothing.
	}

	/// <summary>
	/// Processes the start of the element. Returns false if further processing of its content should be skipped.
	/// </summary>
	/// <returns>Returns false if further processing of its content should be skipped.</returns>
	protected virtual bool EnterNode(frb v)
	{
		// Do nothing.
		return true;
	}

	/// <summary>
	/// Processes the end of the element.
	/// </summary>
	protected virtual void ExitNode(frb v)
	{
		// Do nothing.
	}

	/// <summary>
	/// Processes the start of the text content element. Returns false if further processing of its content should be skipped.
	/// </summary>
	/// <returns>Returns false if further processing of its content should be skipped.</returns>
	protected virtual bool EnterNode(TextContentElement v)
	{
		// Do nothing.
		return true;
	}

	/// <summary>
	/// Processes the end of the text content element.
	/// </summary>
	protected virtual void ExitNode(TextContentElement v)
	{
		// Do nothing.
	}

	/// <summary>
	/// Processes the start of the element. Returns false if further processing of its content should be skipped.
	/// </summary>
	/// <returns>Returns false if further processing of its content should be skipped.</returns>
	protected virtual bool EnterNode(ddd v)
	{
		// Do nothing.
		return true;
	}

	/// <summary>
	/// Processes the end of the element.
	/// </summary>
	protected virtual void ExitNode(ddd v)
	{
		// Do nothing.
	}

	/// <summary>
	/// Processes the start of the element. Returns false if further processing of its content should be skipped.
	/// </summary>
	/// <returns>Returns false if further processing of its content should be skipped.</returns>
	protected virtual bool EnterNode(mbe v)
	{
		// Do nothing.
		return true;
	}

	/// <summary>
	/// Processes the end of the element.
	/// </summary>
	protected virtual void ExitNode(mbe v)
	{
		// Do nothing.
	}

	/// <summary>
	/// Processes the start of the element. Returns false if further processing of its content should be skipped.
	/// </summary>
	/// <returns>Returns false if further processing of its content should be skipped.</returns>
	protected virtual bool EnterNode(plv v)
	{
		// Do nothing.
		return true;
	}

	/// <summary>
	/// Processes the end of the element.
	/// </summary>
	protected virtual void ExitNode(plv v)
	{
		// Do nothing.
	}

	/// <summary>
	/// Processes the start of the element. Returns false if further processing of its content should be skipped.
	/// </summary>
	/// <returns>Returns false if further processing of its content should be skipped.</returns>
	protected virtual bool EnterNode(nuf v)
	{
		// Do nothing.
		return true;
	}

	/// <summary>
	/// Processes the end of the element.
	/// </summary>
	protected virtual void ExitNode(nuf v)
	{
		// Do nothing.
	}

	/// <summary>
	/// Processes the start of the element. Returns false if further processing of its content should be skipped.
	/// </summary>
	/// <returns>Returns false if further processing of its content should be skipped.</returns>
	protected virtual bool EnterNode(qzf v)
	{
		// Do nothing.
		return true;
	}

	/// <summary>
	/// Processes the end of the element.
	/// </summary>
	protected virtual void ExitNode(qzf v)
	{
		// Do nothing.
	}

	/// <summary>
	/// Processes the start of the element. Returns false if further processing of its content should be skipped.
	/// </summary>
	/// <returns>Returns false if further processing of its content should be skipped.</returns>
	protected virtual bool EnterNode(vml v)
	{
		// Do nothing.
		return true;
	}

	/// <summary>
	/// Processes the end of the element.
	/// </summary>
	protected virtual void ExitNode(vml v)
	{
		// Do nothing.
	}

	/// <summary>
	/// Processes the start of the element. Returns false if further processing of its content should be skipped.
	/// </summary>
	/// <returns>Returns false if further processing of its content should be skipped.</returns>
	protected virtual bool EnterNode(yr v)
	{
		// Do nothing.
		return true;
	}

	/// <summary>
	/// Processes the end of the element.
	/// </summary>
	protected virtual void ExitNode(yr v)
	{
		// Do nothing.
	}
}
