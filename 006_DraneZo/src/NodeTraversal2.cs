/*
 * Gathers the nodes reachable from a start node through their channels, in first-visit order, and
 * also has two small helpers: one picks a node's channel or value, the other tests an options
 * object. CollectNodes resolves each node to its owner and enqueues the node if it has a channel.
 * It then descends into named children or a sequence, following only children that have a channel.
 * The queue also serves as the visited set.
 */
using System;
using System.Collections.Generic;

internal sealed class NodeTraversal2
{
    public static IChannelState ToFileNode(IStreamObject node)
    {
        if (node.HasWav())
            return node.GetWav();
        return node.GetPdfValue();
    }

    public static IStreamObject GetOwnerOrSelf(IStreamObject node)
    {
        if (node is IChannelState)
            return node.GetWav().Resolve();
        return node;
    }

    public static bool CheckDataRow(IOptions options)
    {
        if (options.__nf3982fecaabc4c237b1dca7a())
            return false;
        return options.get_IsSealed();
    }

    public static Queue<IStreamObject> CollectNodes(IStreamObject node)
    {
        if (node == null)
            throw new ArgumentNullException(StringDecoder2.GetString(1581151895));
        var queue = new Queue<IStreamObject>();
        CollectNodes(node, queue);
        return queue;
    }

    private static void CollectNodes(IStreamObject node, Queue<IStreamObject> queue)
    {
        if (node == null)
            throw new ArgumentNullException(StringDecoder2.GetString(1581151912));


        IStreamObject currentMathNode = GetOwnerOrSelf(node);
        // The node itself is queued, not its resolved owner, and only once. Queue.Contains is a
        // linear scan, so large graphs cost quadratic time.
        if (node.HasWav() && !queue.Contains(node))
        {
            queue.Enqueue(node);
        }

        if (currentMathNode != null)
        {
            // Named-map children take precedence, so a node with both a map and HasSdl is walked
            // only through the map.
            if (currentMathNode.HasOsu() || currentMathNode.HasAbma())
            {
                INamedValueMap children = currentMathNode.__na9da9eac0c02df734c1add76();

                 foreach (string childName in children.Keys())
                    {
                        IStreamObject childNode = children.GetChild(childName);
                        VisitChild(childNode, queue);
                    }

            }
            else if (currentMathNode.HasSdl())
            {
                foreach (IStreamObject childNode in currentMathNode.GetSdl())
                {
                    VisitChild(childNode, queue);
                }
            }
        }
    }

    private static void VisitChild(IStreamObject childNode, Queue<IStreamObject> queue)
    {
        if (childNode.HasWav())
        {
            IChannelState channel = childNode.GetWav();
            if (!queue.Contains((IStreamObject)channel))
            {
                CollectNodes((IStreamObject)channel, queue);
            }
        }
    }
}
