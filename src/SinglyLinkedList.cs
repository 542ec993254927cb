using System.Collections.Generic;

namespace RE_RE
{
    /// <summary>
    /// Node of a path that links back to the node it was reached from.
    /// </summary>
    public class SinglyLinkedList<T>
    {
        private readonly SinglyLinkedList<T> previous;

        public T Value { get; }

        public SinglyLinkedList(T value) : this(value, null)
        {
        }

        public SinglyLinkedList(T value, SinglyLinkedList<T> previous)
        {
            this.Value = value;
            this.previous = previous;
        }

        /// <summary>
        /// Values from this node back to the first one, this node's value first.
        /// </summary>
        public List<T> ToList()
        {
            var list = new List<T>();
            for (var node = this; node != null; node = node.previous)
                list.Add(node.Value);
            return list;
        }
    }
}
