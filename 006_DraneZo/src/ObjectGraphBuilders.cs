/*
 * Builds an object tree from markup start elements, keeping open objects on the gcck stack. Four
 * element names are accepted, each nested inside the previous one: the root, an xji element, an
 * lmb element, and an element naming a class to load. Each new object is attached to the object on
 * top of the stack and then pushed. Any failure, including an unknown name or a parent of the
 * wrong type, leaves as an mgm whose message ends with the qualified name.
 */
using System;

internal sealed class ObjectGraphBuilders
{
    /// <summary>
    /// Handles start elements while building objects from a markup description.
    /// </summary>
    private sealed class ElementStartHandler : pxc
    {
        private cth rootElement;

        public override void HandleElement(string localname, string name, string qName, fwz atts)
        {
            try
            {
                if (ResourceLookup.etmo(487291505).Equals(name))
                {
                    // The root is accepted only when the stack is empty, so it can appear just
                    // once, at the top.
                    if (gcck.Count > 0)
                    {
                        throw new mgm(ResourceLookup.etmo(487291495));
                    }
                    gcck.Push(this.rootElement);
                }
                else if (ResourceLookup.etmo(487291404).Equals(name))
                {
                    var mm = new xji(atts.__n13ca7419b5516f0003903355(ResourceLookup.etmo(488294716)));
                    // The casts on Peek enforce the nesting: a wrong parent throws
                    // InvalidCastException, which the outer catch turns into mgm.
                    var iInMaskElement = (cth)this.gcck.Peek();
                    iInMaskElement.begi(mm);
                    gcck.Push(mm);
                }
                else if (ResourceLookup.etmo(488559528).Equals(name))
                {
                    var tAlign = wkb.fvlk(atts.__n13ca7419b5516f0003903355(ResourceLookup.etmo(488001033)));
                    var fontFamily = atts.__n13ca7419b5516f0003903355(ResourceLookup.etmo(488484978));
                    var tv = new lmb(atts.__n13ca7419b5516f0003903355(ResourceLookup.etmo(488294716)), tAlign);
                    // An absent or empty font family attribute leaves the font unset.
                    if (fontFamily != null && fontFamily.Length > 0)
                    {
                        tv.damb(fontFamily);
                    }
                    var parent = (xji)this.gcck.Peek();
                    parent.gbhn(tv);
                    gcck.Push(tv);
                }
                else if (ResourceLookup.etmo(487291457).Equals(name))
                {
                    var qualifiedClassName = atts.__n13ca7419b5516f0003903355(ResourceLookup.etmo(488292608));
                    Type tvClass;
                    try
                    {
                        tvClass = Type.GetType(qualifiedClassName);
                    }
                    catch (System.Exception)
                    {
                        throw new mgm(ResourceLookup.etmo(487291453) + qualifiedClassName);
                    }
                    var token = atts.__n13ca7419b5516f0003903355(ResourceLookup.etmo(488294716));
                    var parent = (lmb)this.gcck.Peek();
                    gcck.Push(parent.dalv(tvClass, token));
                }
                else
                {
                    throw new mgm(ResourceLookup.etmo(487291868) + qName);
                }
            }
            catch (System.Exception)
            {
                // Every exception from the try block, mgm included, is replaced here, so callers
                // see only this message plus qName.
                throw new mgm(ResourceLookup.etmo(487291892) + qName);
            }
        }
    }
}
