// Stand-in for DevExpress (shared by the stand-in's collections): the items of an owner control, by index and in order.
using System.Collections;
using System.Collections.Generic;

namespace DevExpress.Utils
{
    public abstract class OwnedItemCollection<T> : IEnumerable<T>
    {
        protected readonly List<T> Items = new List<T>();

        public int Count
        {
            get { return Items.Count; }
        }

        public T this[int index]
        {
            get { return Items[index]; }
        }

        public IEnumerator<T> GetEnumerator()
        {
            return Items.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return Items.GetEnumerator();
        }
    }
}
