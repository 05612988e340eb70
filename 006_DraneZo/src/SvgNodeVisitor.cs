/// <summary>
/// Base visitor that dispatches vector graphics elements to typed hooks.
/// </summary>
internal abstract class SvgNodeVisitor : wxu
{
	/// <summary>
	/// Matches the DOM node type code for elements. Children with this code are recursed into as
	/// elements, but only if they are SvgNode instances.
	/// </summary>
	private const int ElementNodeType = 1;
	/// <summary>
	/// Matches the DOM node type code for text nodes. Children with this code go to the text-node
	/// overload of DefaultVisit instead of through the kind dispatch.
	/// </summary>
	private const int TextNodeType = 3;

	/// <summary>
	/// DefaultVisit: dispatches the element to its typed hooks and visits its children.
	/// </summary>
	public virtual void DefaultVisit(SvgNode element)
	{
		// The kind is read once, before any hook runs, by calling kiq.cwja on the element cast to
		// ElementStore. The same captured value later picks the end hook, after the children have
		// been walked, so a hook that changes the element cannot change which end hook fires. The
		// cast throws InvalidCastException if the node is not an ElementStore.
		AttrValue elementKind = kiq.cwja((ElementStore)element).ezsd;
		// This stays false when no kind matches. An element of an unrecognised kind therefore gets
		// no start hook, its subtree is not walked, and no end hook runs, so the whole branch is
		// skipped silently.
		bool visitChildren = false;
		// The chain compares the kind with each mge.mgy value in turn and stops at the first
		// Equals match, so at most one start hook runs per element. Each branch casts the element
		// to its hook's parameter type. If a kind value and the element's runtime type disagree,
		// the cast throws InvalidCastException. Adding a kind means adding a branch here and a
		// matching branch in the end chain below, with both kept in step.
		if (mge.mgy.dibo.Equals(elementKind))
			visitChildren = this.VisitAnchor((ggd)element);
		else
		if (mge.mgy.difp.Equals(elementKind))
			visitChildren = this.VisitAnimate((ezk)element);
		else
		if (mge.mgy.difq.Equals(elementKind))
			visitChildren = this.VisitAnimateMotion((fqr)element);
		else
		if (mge.mgy.difr.Equals(elementKind))
			visitChildren = this.VisitAnimateTransform((qfo)element);
		else
		if (mge.mgy.difs.Equals(elementKind))
			visitChildren = this.VisitCircle((CircleElement)element);
		else
		if (mge.mgy.dift.Equals(elementKind))
			visitChildren = this.VisitClipPath((mro)element);
		else
		if (mge.mgy.difu.Equals(elementKind))
			visitChildren = this.VisitDefs((jyy)element);
		else
		if (mge.mgy.difv.Equals(elementKind))
			visitChildren = this.VisitDesc((ikv)element);
		else
		if (mge.mgy.difw.Equals(elementKind))
			visitChildren = this.VisitDiscard((aanr)element);
		else
		if (mge.mgy.difx.Equals(elementKind))
			visitChildren = this.VisitEllipse((EllipseElement)element);
		else
		if (mge.mgy.dify.Equals(elementKind))
			visitChildren = this.VisitFeBlend((rzc)element);
		else
		if (mge.mgy.difz.Equals(elementKind))
			visitChildren = this.VisitFeColorMatrix((djk)element);
		else
		if (mge.mgy.diga.Equals(elementKind))
			visitChildren = this.VisitFeComponentTransfer((iia)element);
		else
		if (mge.mgy.digb.Equals(elementKind))
			visitChildren = this.VisitFeComposite((nbc)element);
		else
		if (mge.mgy.digc.Equals(elementKind))
			visitChildren = this.VisitFeConvolveMatrix((ptg)element);
		else
		if (mge.mgy.digd.Equals(elementKind))
			visitChildren = this.VisitFeDiffuseLighting((kxl)element);
		else
		if (mge.mgy.dige.Equals(elementKind))
			visitChildren = this.VisitFeDisplacementMap((yhk)element);
		else
		if (mge.mgy.digf.Equals(elementKind))
			visitChildren = this.VisitFeDistantLight((dzu)element);
		else
		if (mge.mgy.digg.Equals(elementKind))
			visitChildren = this.VisitFeDropShadow((pud)element);
		else
		if (mge.mgy.digh.Equals(elementKind))
			visitChildren = this.VisitFeFlood((feu)element);
		else
		if (mge.mgy.digi.Equals(elementKind))
			visitChildren = this.VisitFeFuncA((dcz)element);
		else
		if (mge.mgy.digj.Equals(elementKind))
			visitChildren = this.VisitFeFuncB((auq)element);
		else
		if (mge.mgy.digk.Equals(elementKind))
			visitChildren = this.VisitFeFuncG((aans)element);
		else
		if (mge.mgy.digl.Equals(elementKind))
			visitChildren = this.VisitFeFuncR((yhi)element);
		else
		if (mge.mgy.digm.Equals(elementKind))
			visitChildren = this.VisitFeGaussianBlur((ksg)element);
		else
		if (mge.mgy.dign.Equals(elementKind))
			visitChildren = this.VisitFeImage((tlw)element);
		else
		if (mge.mgy.digo.Equals(elementKind))
			visitChildren = this.VisitFeMerge((iak)element);
		else
		if (mge.mgy.digp.Equals(elementKind))
			visitChildren = this.VisitFeMergeNode((oxb)element);
		else
		if (mge.mgy.digq.Equals(elementKind))
			visitChildren = this.VisitFeMorphology((oba)element);
		else
		if (mge.mgy.digr.Equals(elementKind))
			visitChildren = this.VisitFeOffset((aavi)element);
		else
		if (mge.mgy.digs.Equals(elementKind))
			visitChildren = this.VisitFePointLight((mak)element);
		else
		if (mge.mgy.digt.Equals(elementKind))
			visitChildren = this.VisitFeSpecularLighting((phs)element);
		else
		if (mge.mgy.digu.Equals(elementKind))
			visitChildren = this.VisitFeSpotLight((ibf)element);
		else
		if (mge.mgy.digv.Equals(elementKind))
			visitChildren = this.VisitFeTile((ajf)element);
		else
		if (mge.mgy.digw.Equals(elementKind))
			visitChildren = this.VisitFeTurbulence((gxv)element);
		else
		if (mge.mgy.digx.Equals(elementKind))
			visitChildren = this.VisitFilter((uwd)element);
		else
		if (mge.mgy.digy.Equals(elementKind))
			visitChildren = this.VisitForeignObject((whn)element);
		else
		if (mge.mgy.digz.Equals(elementKind))
			visitChildren = this.VisitGroup((eiz)element);
		else
		if (mge.mgy.dieo.Equals(elementKind))
			visitChildren = this.VisitImage((who)element);
		else
		if (mge.mgy.diha.Equals(elementKind))
			visitChildren = this.VisitLine((LineElement)element);
		else
		if (mge.mgy.dihb.Equals(elementKind))
			visitChildren = this.VisitLinearGradient((SvgLinearGradientElement)element);
		else
		if (mge.mgy.dihc.Equals(elementKind))
			visitChildren = this.VisitMarker((kae)element);
		else
		if (mge.mgy.dihd.Equals(elementKind))
			visitChildren = this.VisitMask((rzp)element);
		else
		if (mge.mgy.dihe.Equals(elementKind))
			visitChildren = this.VisitMetadata((tzh)element);
		else
		if (mge.mgy.dihf.Equals(elementKind))
			visitChildren = this.VisitMPath((avz)element);
		else
		if (mge.mgy.dihg.Equals(elementKind))
			visitChildren = this.VisitPath((PathElement)element);
		else
		if (mge.mgy.dihh.Equals(elementKind))
			visitChildren = this.VisitPattern((orx)element);
		else
		if (mge.mgy.dihi.Equals(elementKind))
			visitChildren = this.VisitPolygon((PolygonElement)element);
		else
		if (mge.mgy.dihj.Equals(elementKind))
			visitChildren = this.VisitPolyline((PolylineElement)element);
		else
		if (mge.mgy.dihk.Equals(elementKind))
			visitChildren = this.VisitRadialGradient((aavg)element);
		else
		if (mge.mgy.dihl.Equals(elementKind))
			visitChildren = this.VisitRect((RectElement)element);
		else
		if (mge.mgy.dief.Equals(elementKind))
			visitChildren = this.VisitScript((rio)element);
		else
		if (mge.mgy.dihm.Equals(elementKind))
			visitChildren = this.VisitSet((oxc)element);
		else
		if (mge.mgy.dihn.Equals(elementKind))
			visitChildren = this.VisitStop((tyh)element);
		else
		if (mge.mgy.dial.Equals(elementKind))
			visitChildren = this.VisitStyle((aalu)element);
		else
		if (mge.mgy.diet.Equals(elementKind))
			visitChildren = this.VisitSvg((lai)element);
		else
		if (mge.mgy.diho.Equals(elementKind))
			visitChildren = this.VisitSwitch((jyz)element);
		else
		if (mge.mgy.dihp.Equals(elementKind))
			visitChildren = this.VisitSymbol((apx)element);
		else
		if (mge.mgy.dihq.Equals(elementKind))
			visitChildren = this.VisitText((lzp)element);
		else
		if (mge.mgy.dihr.Equals(elementKind))
			visitChildren = this.VisitTextPath((qva)element);
		else
		if (mge.mgy.diah.Equals(elementKind))
			visitChildren = this.VisitTitle((puf)element);
		else
		if (mge.mgy.dihs.Equals(elementKind))
			visitChildren = this.VisitTSpan((ajg)element);
		else
		if (mge.mgy.diht.Equals(elementKind))
			visitChildren = this.VisitUse((kjj)element);
		else
		if (mge.mgy.dihu.Equals(elementKind))
			visitChildren = this.VisitView((xtz)element);
		// A start hook that returns false prunes only the descendants. The element's own end hook
		// below still runs, so an override that pairs setup in a Visit hook with teardown in the
		// matching EndVisit hook stays balanced even when it skips the subtree.
		if (visitChildren)
		{
			// Children are walked in document order, starting at FirstChild and following
			// NextSibling. NextSibling is read only after the current child's whole subtree has
			// been visited, so a hook that changes the sibling list during that visit changes
			// which node comes next.
			for (DomNodeBase child = element.FirstChild;
 child != null; child = child.NextSibling)
			{
				// Nodes whose type code is neither the element code nor the text code fail both
				// tests and are skipped together with anything beneath them. Comments and
				// processing instructions are examples.
				if (child.NodeType == ElementNodeType)
				{
					// An element-typed node that is not an SvgNode gives null from the as-cast and
					// is skipped with its subtree. Elements of other node classes therefore never
					// reach the kind dispatch.
					SvgNode childElement = child as SvgNode;
					if (childElement != null)
					{
						// Recursion depth equals the nesting depth of the tree. A visit to one
						// node finishes its entire subtree before returning, so every descendant's
						// end hook fires before this element's end hook.
						this.DefaultVisit(childElement);
					}
				}
				else if (child.NodeType == TextNodeType)
				{
					// A text node is passed to the wci overload, which does nothing in the base
					// class. A subclass can override that overload to collect character data. Text
					// is reached only when the parent's start hook allowed children. The direct
					// cast throws if a node reports the text type code but is not a wci.
					this.DefaultVisit((wci)child);
				}
			}
		}
		// The end dispatch mirrors the start chain and returns after each match, so at most one
		// end hook runs; for an unrecognised kind none runs. For example, a circle element runs
		// VisitCircle, then its children if that hook returned true, then EndVisitCircle, and then
		// returns here.
		if (mge.mgy.dibo.Equals(elementKind))
		{
			 this.EndVisitAnchor((ggd)element);
			// Returning immediately skips the remaining comparisons. Each branch here is made
			// exclusive by its return, while the start chain gets the same effect from else-if.
			return;
		}
		if (mge.mgy.difp.Equals(elementKind))
		{
			 this.EndVisitAnimate((ezk)element);
			return;
		}
		if (mge.mgy.difq.Equals(elementKind))
		{
			 this.EndVisitAnimateMotion((fqr)element);
			return;
		}
		if (mge.mgy.difr.Equals(elementKind))
		{
			 this.EndVisitAnimateTransform((qfo)element);
			return;
		}
		if (mge.mgy.difs.Equals(elementKind))
		{
			 this.EndVisitCircle((CircleElement)element);
			return;
		}
		if (mge.mgy.dift.Equals(elementKind))
		{
			 this.EndVisitClipPath((mro)element);
			return;
		}
		if (mge.mgy.difu.Equals(elementKind))
		{
			 this.EndVisitDefs((jyy)element);
			return;
		}
		if (mge.mgy.difv.Equals(elementKind))
		{
			 this.EndVisitDesc((ikv)element);
			return;
		}
		if (mge.mgy.difw.Equals(elementKind))
		{
			 this.EndVisitDiscard((aanr)element);
			return;
		}
		if (mge.mgy.difx.Equals(elementKind))
		{
			 this.EndVisitEllipse((EllipseElement)element);
			return;
		}
		if (mge.mgy.dify.Equals(elementKind))
		{
			 this.EndVisitFeBlend((rzc)element);
			return;
		}
		if (mge.mgy.difz.Equals(elementKind))
		{
			 this.EndVisitFeColorMatrix((djk)element);
			return;
		}
		if (mge.mgy.diga.Equals(elementKind))
		{
			 this.EndVisitFeComponentTransfer((iia)element);
			return;
		}
		if (mge.mgy.digb.Equals(elementKind))
		{
			 this.EndVisitFeComposite((nbc)element);
			return;
		}
		if (mge.mgy.digc.Equals(elementKind))
		{
			 this.EndVisitFeConvolveMatrix((ptg)element);
			return;
		}
		if (mge.mgy.digd.Equals(elementKind))
		{
			 this.EndVisitFeDiffuseLighting((kxl)element);
			return;
		}
		if (mge.mgy.dige.Equals(elementKind))
		{
			 this.EndVisitFeDisplacementMap((yhk)element);
			return;
		}
		if (mge.mgy.digf.Equals(elementKind))
		{
			 this.EndVisitFeDistantLight((dzu)element);
			return;
		}
		if (mge.mgy.digg.Equals(elementKind))
		{
			 this.EndVisitFeDropShadow((pud)element);
			return;
		}
		if (mge.mgy.digh.Equals(elementKind))
		{
			 this.EndVisitFeFlood((feu)element);
			return;
		}
		if (mge.mgy.digi.Equals(elementKind))
		{
			 this.EndVisitFeFuncA((dcz)element);
			return;
		}
		if (mge.mgy.digj.Equals(elementKind))
		{
			 this.EndVisitFeFuncB((auq)element);
			return;
		}
		if (mge.mgy.digk.Equals(elementKind))
		{
			 this.EndVisitFeFuncG((aans)element);
			return;
		}
		if (mge.mgy.digl.Equals(elementKind))
		{
			 this.EndVisitFeFuncR((yhi)element);
			return;
		}
		if (mge.mgy.digm.Equals(elementKind))
		{
			 this.EndVisitFeGaussianBlur((ksg)element);
			return;
		}
		if (mge.mgy.dign.Equals(elementKind))
		{
			 this.EndVisitFeImage((tlw)element);
			return;
		}
		if (mge.mgy.digo.Equals(elementKind))
		{
			 this.EndVisitFeMerge((iak)element);
			return;
		}
		if (mge.mgy.digp.Equals(elementKind))
		{
			 this.EndVisitFeMergeNode((oxb)element);
			return;
		}
		if (mge.mgy.digq.Equals(elementKind))
		{
			 this.EndVisitFeMorphology((oba)element);
			return;
		}
		if (mge.mgy.digr.Equals(elementKind))
		{
			 this.EndVisitFeOffset((aavi)element);
			return;
		}
		if (mge.mgy.digs.Equals(elementKind))
		{
			 this.EndVisitFePointLight((mak)element);
			return;
		}
		if (mge.mgy.digt.Equals(elementKind))
		{
			 this.EndVisitFeSpecularLighting((phs)element);
			return;
		}
		if (mge.mgy.digu.Equals(elementKind))
		{
			 this.EndVisitFeSpotLight((ibf)element);
			return;
		}
		if (mge.mgy.digv.Equals(elementKind))
		{
			 this.EndVisitFeTile((ajf)element);
			return;
		}
		if (mge.mgy.digw.Equals(elementKind))
		{
			 this.EndVisitFeTurbulence((gxv)element);
			return;
		}
		if (mge.mgy.digx.Equals(elementKind))
		{
			 this.EndVisitFilter((uwd)element);
			return;
		}
		if (mge.mgy.digy.Equals(elementKind))
		{
			 this.EndVisitForeignObject((whn)element);
			return;
		}
		// A group's end hook fires after every nested element's start hook and end hook have run
		// inside the child loop. Work that totals results over the group's contents belongs in an
		// override of this end hook.
		if (mge.mgy.digz.Equals(elementKind))
		{
			 this.EndVisitGroup((eiz)element);
			return;
		}
		if (mge.mgy.dieo.Equals(elementKind))
		{
			 this.EndVisitImage((who)element);
			return;
		}
		if (mge.mgy.diha.Equals(elementKind))
		{
			 this.EndVisitLine((LineElement)element);
			return;
		}
		if (mge.mgy.dihb.Equals(elementKind))
		{
			 this.EndVisitLinearGradient((SvgLinearGradientElement)element);
			return;
		}
		if (mge.mgy.dihc.Equals(elementKind))
		{
			 this.EndVisitMarker((kae)element);
			return;
		}
		if (mge.mgy.dihd.Equals(elementKind))
		{
			 this.EndVisitMask((rzp)element);
			return;
		}
		if (mge.mgy.dihe.Equals(elementKind))
		{
			 this.EndVisitMetadata((tzh)element);
			return;
		}
		if (mge.mgy.dihf.Equals(elementKind))
		{
			 this.EndVisitMPath((avz)element);
			return;
		}
		if (mge.mgy.dihg.Equals(elementKind))
		{
			 this.EndVisitPath((PathElement)element);
			return;
		}
		if (mge.mgy.dihh.Equals(elementKind))
		{
			 this.EndVisitPattern((orx)element);
			return;
		}
		if (mge.mgy.dihi.Equals(elementKind))
		{
			 this.EndVisitPolygon((PolygonElement)element);
			return;
		}
		if (mge.mgy.dihj.Equals(elementKind))
		{
			 this.EndVisitPolyline((PolylineElement)element);
			return;
		}
		if (mge.mgy.dihk.Equals(elementKind))
		{
			 this.EndVisitRadialGradient((aavg)element);
			return;
		}
		if (mge.mgy.dihl.Equals(elementKind))
		{
			 this.EndVisitRect((RectElement)element);
			return;
		}
		if (mge.mgy.dief.Equals(elementKind))
		{
			 this.EndVisitScript((rio)element);
			return;
		}
		if (mge.mgy.dihm.Equals(elementKind))
		{
			 this.EndVisitSet((oxc)element);
			return;
		}
		if (mge.mgy.dihn.Equals(elementKind))
		{
			 this.EndVisitStop((tyh)element);
			return;
		}
		if (mge.mgy.dial.Equals(elementKind))
		{
			 this.EndVisitStyle((aalu)element);
			return;
		}
		// A traversal started at a root svg element reaches this branch last, after every
		// descendant has been fully dispatched.
		if (mge.mgy.diet.Equals(elementKind))
		{
			 this.EndVisitSvg((lai)element);
			return;
		}
		if (mge.mgy.diho.Equals(elementKind))
		{
			 this.EndVisitSwitch((jyz)element);
			return;
		}
		if (mge.mgy.dihp.Equals(elementKind))
		{
			 this.EndVisitSymbol((apx)element);
			return;
		}
		if (mge.mgy.dihq.Equals(elementKind))
		{
			 this.EndVisitText((lzp)element);
			return;
		}
		if (mge.mgy.dihr.Equals(elementKind))
		{
			 this.EndVisitTextPath((qva)element);
			return;
		}
		if (mge.mgy.diah.Equals(elementKind))
		{
			 this.EndVisitTitle((puf)element);
			return;
		}
		if (mge.mgy.dihs.Equals(elementKind))
		{
			 this.EndVisitTSpan((ajg)element);
			return;
		}
		if (mge.mgy.diht.Equals(elementKind))
		{
			 this.EndVisitUse((kjj)element);
			return;
		}
		if (mge.mgy.dihu.Equals(elementKind))
		{
			 this.EndVisitView((xtz)element);
			return;
		}
	}
	
	/// <summary>
	/// DefaultVisit for text nodes.
	/// </summary>
	public virtual void DefaultVisit(wci element)
	{
	}
	/// <summary>
	/// Every start hook in the base class returns true, so an unmodified subclass walks the full
	/// tree. Overriding one hook to return false prunes that element's descendants, while its end
	/// hook still fires. The filter-primitive hooks in this group are reached through the kind
	/// dispatch in DefaultVisit.
	/// </summary>
	protected virtual bool VisitFeBlend(rzc element) {return true;}
	/// <summary>
	/// End hooks do nothing by default. They run after the element's children, which makes them the
	/// place for work that needs results gathered from the subtree.
	/// </summary>
	protected virtual void EndVisitFeBlend(rzc element){}
	protected virtual bool VisitFeColorMatrix(djk element) {return true;}
	protected virtual void EndVisitFeColorMatrix(djk element){}
	protected virtual bool VisitFeComponentTransfer(iia element) {return true;}
	protected virtual void EndVisitFeComponentTransfer(iia element){}
	protected virtual bool VisitFeComposite(nbc element) {return true;}
	protected virtual void EndVisitFeComposite(nbc element){}
	protected virtual bool VisitFeConvolveMatrix(ptg element) {return true;}
	protected virtual void EndVisitFeConvolveMatrix(ptg element){}
	protected virtual bool VisitFeDiffuseLighting(kxl element) {return true;}
	protected virtual void EndVisitFeDiffuseLighting(kxl element){}
	protected virtual bool VisitFeDisplacementMap(yhk element) {return true;}
	protected virtual void EndVisitFeDisplacementMap(yhk element){}
	protected virtual bool VisitFeDistantLight(dzu element) {return true;}
	protected virtual void EndVisitFeDistantLight(dzu element){}
	protected virtual bool VisitFeDropShadow(pud element) {return true;}
	protected virtual void EndVisitFeDropShadow(pud element){}
	protected virtual bool VisitFeFlood(feu element) {return true;}
	protected virtual void EndVisitFeFlood(feu element){}
	protected virtual bool VisitFeFuncA(dcz element) {return true;}
	protected virtual void EndVisitFeFuncA(dcz element){}
	protected virtual bool VisitFeFuncB(auq element) {return true;}
	protected virtual void EndVisitFeFuncB(auq element){}
	protected virtual bool VisitFeFuncG(aans element) {return true;}
	protected virtual void EndVisitFeFuncG(aans element){}
	protected virtual bool VisitFeFuncR(yhi element) {return true;}
	protected virtual void EndVisitFeFuncR(yhi element){}
	protected virtual bool VisitFeGaussianBlur(ksg element) {return true;}
	protected virtual void EndVisitFeGaussianBlur(ksg element){}
	protected virtual bool VisitFeImage(tlw element) {return true;}
	protected virtual void EndVisitFeImage(tlw element){}
	/// <summary>
	/// The merge hook's return value decides whether the merge's child nodes are walked. If it
	/// returns false, VisitFeMergeNode is never reached for nodes nested under that merge.
	/// </summary>
	protected virtual bool VisitFeMerge(iak element) {return true;}
	protected virtual void EndVisitFeMerge(iak element){}
	protected virtual bool VisitFeMergeNode(oxb element) {return true;}
	protected virtual void EndVisitFeMergeNode(oxb element){}
	protected virtual bool VisitFeMorphology(oba element) {return true;}
	protected virtual void EndVisitFeMorphology(oba element){}
	protected virtual bool VisitFeOffset(aavi element) {return true;}
	protected virtual void EndVisitFeOffset(aavi element){}
	/// <summary>
	/// The light-source hooks are reached only when the enclosing lighting primitive's start hook
	/// returns true, because a light is dispatched only as a walked child.
	/// </summary>
	protected virtual bool VisitFePointLight(mak element) {return true;}
	protected virtual void EndVisitFePointLight(mak element){}
	protected virtual bool VisitFeSpecularLighting(phs element) {return true;}
	protected virtual void EndVisitFeSpecularLighting(phs element){}
	protected virtual bool VisitFeSpotLight(ibf element) {return true;}
	protected virtual void EndVisitFeSpotLight(ibf element){}
	protected virtual bool VisitFeTile(ajf element) {return true;}
	protected virtual void EndVisitFeTile(ajf element){}
	protected virtual bool VisitFeTurbulence(gxv element) {return true;}
	protected virtual void EndVisitFeTurbulence(gxv element){}
	/// <summary>
	/// Hooks for the non-filter element kinds follow. For each kind dispatched in DefaultVisit, the
	/// parameter type here matches the cast used in both the start chain and the end chain, so
	/// changing a hook's parameter type requires changing both casts.
	/// </summary>
	protected virtual bool VisitAnchor(ggd element) {return true;}
	protected virtual void EndVisitAnchor(ggd element){}
	protected virtual bool VisitAnimate(ezk element) {return true;}
	protected virtual void EndVisitAnimate(ezk element){}
	protected virtual bool VisitAnimateMotion(fqr element) {return true;}
	protected virtual void EndVisitAnimateMotion(fqr element){}
	protected virtual bool VisitAnimateTransform(qfo element) {return true;}
	protected virtual void EndVisitAnimateTransform(qfo element){}
	protected virtual bool VisitAnimation(zfr element) {return true;}
	protected virtual void EndVisitAnimation(zfr element){}
	protected virtual bool VisitCircle(CircleElement element) {return true;}
	protected virtual void EndVisitCircle(CircleElement element){}
	protected virtual bool VisitClipPath(mro element) {return true;}
	protected virtual void EndVisitClipPath(mro element){}
	protected virtual bool VisitColorProfile(wka element) {return true;}
	protected virtual void EndVisitColorProfile(wka element){}
	/// <summary>
	/// Content inside defs is walked like any other subtree because the default returns true.
	/// Overriding this hook to return false keeps everything under defs out of the traversal, while
	/// EndVisitDefs still runs.
	/// </summary>
	protected virtual bool VisitDefs(jyy element) {return true;}
	protected virtual void EndVisitDefs(jyy element){}
	protected virtual bool VisitDesc(ikv element) {return true;}
	protected virtual void EndVisitDesc(ikv element){}
	protected virtual bool VisitDiscard(aanr element) {return true;}
	protected virtual void EndVisitDiscard(aanr element){}
	protected virtual bool VisitEllipse(EllipseElement element) {return true;}
	protected virtual void EndVisitEllipse(EllipseElement element){}
	protected virtual bool VisitFilter(uwd element) {return true;}
	protected virtual void EndVisitFilter(uwd element){}
	protected virtual bool VisitForeignObject(whn element) {return true;}
	protected virtual void EndVisitForeignObject(whn element){}
	/// <summary>
	/// A group override that returns false hides the group's entire contents from this visitor,
	/// nested text included, because text children are reached only through the child loop.
	/// </summary>
	protected virtual bool VisitGroup(eiz element) {return true;}
	protected virtual void EndVisitGroup(eiz element){}
	protected virtual bool VisitShapeNode(ShapeNode element) {return true;}
	protected virtual void EndVisitShapeNode(ShapeNode element){}
	protected virtual bool VisitSvgElementBase(SvgElementBase element) {return true;}
	protected virtual void EndVisitSvgElementBase(SvgElementBase element){}
	protected virtual bool VisitHandler(blp element) {return true;}
	protected virtual void EndVisitHandler(blp element){}
	protected virtual bool VisitImage(who element) {return true;}
	protected virtual void EndVisitImage(who element){}
	/// <summary>
	/// The parameter type here matches the cast in both dispatch chains. A gradient whose start
	/// hook returns false has none of its child elements dispatched.
	/// </summary>
	protected virtual bool VisitLinearGradient(SvgLinearGradientElement element) {return true;}
	protected virtual void EndVisitLinearGradient(SvgLinearGradientElement element){}
	protected virtual bool VisitLine(LineElement element) {return true;}
	protected virtual void EndVisitLine(LineElement element){}
	protected virtual bool VisitMarker(kae element) {return true;}
	protected virtual void EndVisitMarker(kae element){}
	protected virtual bool VisitMask(rzp element) {return true;}
	protected virtual void EndVisitMask(rzp element){}
	protected virtual bool VisitMetadata(tzh element) {return true;}
	protected virtual void EndVisitMetadata(tzh element){}
	protected virtual bool VisitMPath(avz element) {return true;}
	protected virtual void EndVisitMPath(avz element){}
	protected virtual bool VisitPath(PathElement element) {return true;}
	protected virtual void EndVisitPath(PathElement element){}
	protected virtual bool VisitPattern(orx element) {return true;}
	protected virtual void EndVisitPattern(orx element){}
	protected virtual bool VisitPolygon(PolygonElement element) {return true;}
	protected virtual void EndVisitPolygon(PolygonElement element){}
	protected virtual bool VisitPolyline(PolylineElement element) {return true;}
	protected virtual void EndVisitPolyline(PolylineElement element){}
	protected virtual bool VisitRadialGradient(aavg element) {return true;}
	protected virtual void EndVisitRadialGradient(aavg element){}
	protected virtual bool VisitRect(RectElement element) {return true;}
	protected virtual void EndVisitRect(RectElement element){}
	protected virtual bool VisitScript(rio element) {return true;}
	protected virtual void EndVisitScript(rio element){}
	protected virtual bool VisitSet(oxc element) {return true;}
	protected virtual void EndVisitSet(oxc element){}
	/// <summary>
	/// A stop is dispatched only as a walked child. If an override of VisitLinearGradient or
	/// VisitRadialGradient returns false, the stops under that gradient never reach this hook.
	/// </summary>
	protected virtual bool VisitStop(tyh element) {return true;}
	protected virtual void EndVisitStop(tyh element){}
	protected virtual bool VisitStyle(aalu element) {return true;}
	protected virtual void EndVisitStyle(aalu element){}
	/// <summary>
	/// For a traversal started at a root svg element, VisitSvg is the first hook called and
	/// EndVisitSvg is the last, because every descendant's start and end hooks fire between them.
	/// Returning false here skips the whole document body.
	/// </summary>
	protected virtual bool VisitSvg(lai element) {return true;}
	protected virtual void EndVisitSvg(lai element){}
	protected virtual bool VisitSwitch(jyz element) {return true;}
	protected virtual void EndVisitSwitch(jyz element){}
	protected virtual bool VisitSymbol(apx element) {return true;}
	protected virtual void EndVisitSymbol(apx element){}
	protected virtual bool VisitTextBreak(hbe element) {return true;}
	protected virtual void EndVisitTextBreak(hbe element){}
	/// <summary>
	/// Text nesting follows the tree: the hooks for a nested tspan or textPath run between the
	/// enclosing text element's VisitText and EndVisitText. The character data itself arrives
	/// through the wci overload of DefaultVisit, not through these hooks.
	/// </summary>
	protected virtual bool VisitText(lzp element) {return true;}
	protected virtual void EndVisitText(lzp element){}
	protected virtual bool VisitTextPath(qva element) {return true;}
	protected virtual void EndVisitTextPath(qva element){}
	protected virtual bool VisitTextArea(zhd element) {return true;}
	protected virtual void EndVisitTextArea(zhd element){}
	protected virtual bool VisitTitle(puf element) {return true;}
	protected virtual void EndVisitTitle(puf element){}
	/// <summary>
	/// A tspan's own text children reach the wci overload only when this hook returns true.
	/// Returning false drops that span's characters from the traversal.
	/// </summary>
	protected virtual bool VisitTSpan(ajg element) {return true;}
	protected virtual void EndVisitTSpan(ajg element){}
	protected virtual bool VisitUse(kjj element) {return true;}
	protected virtual void EndVisitUse(kjj element){}
	/// <summary>
	/// View is the last kind tested in both chains, so a view element goes through every earlier
	/// comparison before it matches, once at the start and again at the end.
	/// </summary>
	protected virtual bool VisitView(xtz element) {return true;}
	protected virtual void EndVisitView(xtz element){}
	
}
