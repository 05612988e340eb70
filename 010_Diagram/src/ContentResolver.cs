/*
 * Turns source objects into TreeNode2 nodes for a target tree. ResolveObject first looks up a
 * handler by the object's name and lets it resolve the object. Without a handler, a TreeNode2 is
 * cloned through the options container, and any other object yields null. ApplyNode appends the
 * resolved node under a parent. When recursive, it walks the TreeNode3 children depth-first and
 * attaches every descendant to that same parent, which flattens the hierarchy. The recording flag
 * is only stored and read back.
 */
using System;

internal sealed class ContentResolver
{
    private ContainerNode options;
    private bool recording;
    private FormatRegistry registry;

    public ContentResolver(ContainerNode options)
    {
        this.SetRecording(false);
        // A null argument is replaced by a new empty container, so GetOptions returns non-null
        // until SetOptions is called.
        this.options = (options != null) ? options : new ContainerNode();
        this.registry = new FormatRegistry();
    }

    public ContainerNode GetOptions()
    {
        return options;
    }

    public void SetOptions(ContainerNode options)
    {
        this.options = options;
    }

    public bool IsRecording()
    {
        return this.recording;
    }

    public void SetRecording(bool recording)
    {
        this.recording = recording;
    }

    public string ResolveText(object obj)
    {
        if (obj != null)
        {
            String className = GetShapeId(obj);
            // Without a shape id, a TreeNode3 falls back to its note, or to a fixed default text
            // when the note is null or empty; any other object gives null.
            if (className == null && obj is TreeNode3)
            {
                TreeNode3 fe = (TreeNode3)obj;
                className = fe.GetNote();
                if (String.IsNullOrEmpty(className))
                {
                    className = StringTable.GetString2(-231427365);
                }
            }
            return className;
        }
        return null;
    }

    public String GetShapeId(object lyr)
    {
        return null;
    }

    public TreeNode2 ResolveObject(Object mark)
    {
        TreeNode2 node = null;
        if (mark != null)
        {
            String name = registry.NameOf(mark);
            FormatHandler handler = registry.Find(name);
            if (handler != null)
            {
                return handler.Resolve(this, mark);
            }
            if (mark is TreeNode2)
            {
                TreeNode2 source = (TreeNode2)mark;
                // The clone made by CloneChild with true is returned, not the source itself.
                node = GetOptions().CloneChild(source, true);
            }
        }
        return node;
    }

    public void ApplyNode(TreeNode3 mark, TreeNode2 parent, bool recursive)
    {
        TreeNode2 node = ResolveObject(mark);
        if (node != null)
        {
            parent.AppendChild(node);
        }
        if (recursive && mark.GetChildren() != null && mark.GetChildren().Count > 0)
        {
            foreach (TreeNode3 child in mark.GetChildren())
            {
                ApplyNode(child, parent, true);
            }
        }
    }

    public void SetAttribute(TreeNode2 node, string name, string value)
    {
        // The name is trimmed before use. An empty name, a null value or a node that is not an
        // AttributeNode is ignored without error.
        if (!String.IsNullOrEmpty(name) && value != null && node is AttributeNode)
        {
            ((AttributeNode)node).SetValue(name.Trim(), value);
        }
    }
}
