/// <summary>
/// Doubly linked list of objects with a head, a tail and a count. Nodes link through forward and
/// backward, and each node knows its owning list. AddFirst and AddLast go through InsertBefore and
/// InsertAfter with the current head or tail. RemoveFirst and RemoveLast go through RemoveNode,
/// which also clears the node's owner. Describe prints the values in order between brackets.
/// </summary>
internal class NodeList {
    protected NodeList.ListNode head;
    protected NodeList.ListNode tail;
    protected int count;

    public NodeList() {
    }

    protected NodeList.ListNode CreateNode(object value) {
        return new NodeList.ListNode(this, value);
    }

    protected void InsertBefore(NodeList.ListNode node, object value) {
        NodeList.ListNode created = CreateNode(value);
        // On an empty list the node argument is ignored, which is what lets AddFirst pass a null
        // head. The new node becomes both head and tail.
        if (count == 0) {
            head = created;
            tail = created;
        } else if (node == head) {
            created.forward = head;
            head.backward = created;
            head = created;
        } else {
            // The old predecessor is relinked before node.backward is overwritten. This branch
            // needs node to have a predecessor, which is true for any member other than head.
            node.backward.forward = created;
            created.backward = node.backward;
            node.backward = created;
            created.forward = node;
        }
        count++;
    }

    protected void InsertAfter(NodeList.ListNode node, object value) {
        NodeList.ListNode created = CreateNode(value);
        if (count == 0) {
            head = created;
            tail = created;
        } else if (node == tail) {
            created.backward = tail;
            tail.forward = created;
            tail = created;
        } else {
            // Mirror of InsertBefore: the old successor is relinked before node.forward changes.
            node.forward.backward = created;
            created.forward = node.forward;
            node.forward = created;
            created.backward = node;
        }
        count++;
    }

    protected object RemoveNode(NodeList.ListNode node) {
        // An empty list returns null instead of throwing. Otherwise node must be a member of this
        // list, because nothing checks it.
        if (count == 0) {
            return null;
        }
        object value = node.value;
        if (node == head) {
            head = head.forward;
            if (head == null) {
                tail = null;
            } else {
                head.backward = null;
            }
        } else if (node == tail) {
            // This branch is reached only with two or more nodes, so the new tail is never null
            // here.
            tail = tail.backward;
            tail.forward = null;
        } else {
            node.backward.forward = node.forward;
            node.forward.backward = node.backward;
        }
        node.owner = null;
        count--;
        return value;
    }

    public NodeList.ListNode First() {
        return head;
    }

    public NodeList.ListNode Last() {
        return tail;
    }

    public void AddFirst(object value) {
        InsertBefore(head, value);
    }

    public void AddLast(object value) {
        InsertAfter(tail, value);
    }

    public object RemoveFirst() {
        return RemoveNode(head);
    }

    public object RemoveLast() {
        return RemoveNode(tail);
    }

    public int GetCount() {
        return count;
    }

    public bool IsEmpty() {
        return count == 0;
    }

    public string Describe() {
        // The capacity is a size hint of six characters per element. Example: the values 1 and 2
        // give '[1', then the separator, then '2]'.
        System.Text.StringBuilder builder = new System.Text.StringBuilder(6 * count);
        builder.Append('[');
        NodeList.ListNode node = head;
        if (node != null) {
            builder.Append(node.value);
            node = node.forward;
        }
        while (node != null) {
            builder.Append(StringTable.GetString2(-231417499));
            builder.Append(node.value);
            node = node.forward;
        }
        return builder.Append(']').ToString();
    }

    public sealed class ListNode {
        internal NodeList owner;

        internal NodeList.ListNode forward;

        internal NodeList.ListNode backward;

        internal object value;

        public ListNode(NodeList list, object item) {
            owner = list;
            value = item;
        }
    }
}
