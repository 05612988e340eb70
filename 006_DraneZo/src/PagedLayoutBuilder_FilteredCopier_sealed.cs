/*
 * Builds a copy of a page's element tree without the elements keyed in a dictionary, which
 * PagedLayoutBuilder.Layout then measures. Each start visit for a group, path or path builder
 * pushes a new container and its matching end visit pops it, so the top of the stack is the
 * container being filled; leaves are attached through CopyIfKept. A container that is in the
 * filter is still created and pushed but never attached, so everything visited inside it is left
 * out along with it.
 */
using System.Collections;
using System.Collections.Generic;

internal sealed partial class PagedLayoutBuilder {
    public sealed class FilteredCopier : ElementVisitor
    {
    /// <summary>
    /// Only keys are tested; an element that is a key is left out of the copy.
    /// </summary>
    private Dictionary<Element4, bool> filter;
    private ResizableBox root;
    private Stack<Container3> stack;
    public FilteredCopier(Dictionary<Element4, bool> elements)
    {
        filter = null;
        root = null;
        stack = new Stack<Container3>();
        filter = elements;
        
    }
    /// <summary>
    /// Returns the box made at the latest page visit, or null before any visit.
    /// </summary>
    public ResizableBox GetPageRoot()
        {
            return root;
        }
        private void CopyIfKept(Element4 element)
        {
            if (!filter.ContainsKey(element))
            {                
                // Kept leaves go to the container on top as the objects visited.
                stack.Peek().__n0e5adb02bc38ca699b6bf8d1(element);
            }
        }
        public override void __n5fa97937f87d2a327d06f514(ResizableBox page)
        {
            root = new ResizableBox(page.GetWidth(), page.GetHeight());
            
            stack.Push(root);
            
        }
        public override void __na53cd88f3d1898b3a4cc536e(GroupElement2 group)
        {
            // Pushed even when filtered, so the matching end visit always has something to pop.
            GroupElement2 page = new GroupElement2();            

            if (!filter.ContainsKey(group))
            {
                // The matrix and __n08fe3d29fc8da9203ea83161 objects are passed over directly,
                // without the ceyp step PagedLayoutBuilder.CopyGroupShell uses.
                page.__nc363e933b88a7a69dd0ba03f(group.__n62113db0f464700548065f01());
                
                page.__n397101da7ccf4d45eba3955f(group.__n08fe3d29fc8da9203ea83161());
                
                stack.Peek().__n0e5adb02bc38ca699b6bf8d1(page);
            }
            stack.Push(page);
        }
        public override void __nde209e84469bb0818b7a3782(GroupElement2 group)
        {
            // Starts and ends must pair up, or later elements land in the wrong container.
            stack.Pop();
        }
        public override void __n667d3ed1d2e5a9af48b1bdcf(TextElement element)
        {
            CopyIfKept(element);
        }

        public override void __ncda74d687d8d09182ebb6380(PathElement path)
        {
            // Paths are containers here: four values from path are copied onto the new
            // PathElement, and the matching __n77231d2755165e200372be04 visit pops it.
            PathElement newPath = new PathElement();
            
            if (!filter.ContainsKey(path))
            {
                newPath.__nc363e933b88a7a69dd0ba03f(path.__n62113db0f464700548065f01());
                
                newPath.__n397101da7ccf4d45eba3955f(path.__n08fe3d29fc8da9203ea83161());
                
                newPath.__nd8bd08f7696c346549c81b1e(path.__n23568f38f78e8f4c538db4ad());
                
                newPath.bulk(path.bulj());
                
                stack.Peek().__n0e5adb02bc38ca699b6bf8d1(newPath);
                
            }
            stack.Push(newPath);
        }
        public override void __n77231d2755165e200372be04(PathElement path)
        {
            stack.Pop();
        }

        public override void __n6e3fcf71bd757b655352dd42(PathBuilder7 builder)
        {
            // Builders work the same way, with the single value from ggpz copied into ggqa.
            PathBuilder7 newBuilder = new PathBuilder7();
            
            if (!filter.ContainsKey(builder))
            {
                newBuilder.ggqa(builder.ggpz());
                
                stack.Peek().__n0e5adb02bc38ca699b6bf8d1(newBuilder);
                
            }
            stack.Push(newBuilder);
        }
    public override void __n0a652c82239a663032db2363(PathBuilder7 builder)
    {
        stack.Pop();
    }

    public override void __nbbf83b66d1c916b5292c0023(BitmapElement element)
        {
            // This and the remaining leaf visits only call CopyIfKept.
            CopyIfKept(element);
        }

        public override void __n1b4e9d7a05bf68b26f6a167b(QuadShape element)
        {
            CopyIfKept(element);
        }

        public override void __n23b308215a8c2ac6b4aed4e9(ImageElement5 element)
        {
            CopyIfKept(element);
        }
        public override void __n30b01f9f09834ea1691719b1(AttributeElement element)
        {
            CopyIfKept(element);
        }

        public override void __n9b1f03a45de30f0c236be1ba(BlendMode3 element)
        {
            CopyIfKept(element);
        }
        
        public override void __n2715c79434a8c76495cd1b34(AnnotationElement element)
        {
            CopyIfKept(element);
        }

        public override void __n26ddadcd96ff4e6914fd4267(CheckboxState element)
        {
            CopyIfKept(element);
        }

        public override void __nd7378a5403e778cccc4c0187(LabelShape element)
        {
            CopyIfKept(element);
        }

        public override void __n07fd6747accfea32955d99f2(VisitableNode2 element)
        {
            CopyIfKept(element);
        }

        public override void __n85d49ad3f8bd2da4bb7e0957(TextElement3 element)
        {
            CopyIfKept(element);
        }
        public override bool __nd9a8eb5a42e51b9c51607c28(AncestorNode element)
        {
            CopyIfKept(element);
            return true;
        }
        
    }
    
}
