// Stand-in for the UnityScript runtime (UnityScript.Lang), which NuGet does not serve: the
// dynamic Array that converted scripts call.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityScript.Lang
{
    /// <summary>
    /// A growable list of objects. new Array(n) has n empty slots, setting past the end grows it, and
    /// enumeration reads the live list, so items pushed while it runs are visited too.
    /// </summary>
    public class Array : IEnumerable
    {
        readonly List<object> items = new List<object>();

        public Array() { }

        public Array(int length) { this.length = length; }

        public int length
        {
            get { return items.Count; }
            set
            {
                if (value < items.Count) items.RemoveRange(value, items.Count - value);
                while (items.Count < value) items.Add(null);
            }
        }

        public object this[int index]
        {
            get { return items[index]; }
            set
            {
                if (index >= items.Count) length = index + 1;
                items[index] = value;
            }
        }

        public int Push(object value) { items.Add(value); return items.Count; }
        public int push(object value) { return Push(value); }

        public object Pop()
        {
            object last = items[items.Count - 1];
            items.RemoveAt(items.Count - 1);
            return last;
        }

        public object Shift()
        {
            object first = items[0];
            items.RemoveAt(0);
            return first;
        }

        public void Clear() { items.Clear(); }

        /// <summary>A typed array; empty slots become the type's default.</summary>
        public System.Array ToBuiltin(Type type)
        {
            System.Array result = System.Array.CreateInstance(type, items.Count);
            for (int i = 0; i < items.Count; i++)
                if (items[i] != null) result.SetValue(items[i], i);
            return result;
        }

        public static implicit operator Array(System.Array source)
        {
            Array result = new Array();
            foreach (object o in source) result.Push(o);
            return result;
        }

        public IEnumerator GetEnumerator()
        {
            for (int i = 0; i < items.Count; i++) yield return items[i];
        }
    }
}
