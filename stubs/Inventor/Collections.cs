// Stand-in for Autodesk Inventor's API: the COM collections (1-based) as plain in-memory classes. Not Inventor.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Inventor
{
    /// <summary>Eine indizierte COM-Eigenschaft (z. B. <c>map.Name[1]</c>) als kleines Indexer-Objekt.</summary>
    public sealed class Indexer<TKey, TValue>
    {
        private readonly Func<TKey, TValue> get;
        internal Indexer(Func<TKey, TValue> get) { this.get = get; }
        public TValue this[TKey key] => get(key);
    }

    /// <summary>Gemeinsame Grundlage der Sammlungen: Count, 1-basierter Indexer, Aufzählung.</summary>
    public class ComList<T> : IEnumerable<T>
    {
        internal readonly List<T> Items;
        internal ComList(IEnumerable<T> items = null) { Items = items?.ToList() ?? new List<T>(); }
        public int Count => Items.Count;
        public T this[int index] => Items[index - 1];
        public IEnumerator<T> GetEnumerator() => Items.ToList().GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

        /// <summary>Element nach 1-basiertem Index (int) oder Name; wirft, wenn es fehlt.</summary>
        internal T ByKey(object key, Func<T, string> name)
        {
            if (key is int i) return Items[i - 1];
            foreach (var item in Items)
                if (name(item) == key as string) return item;
            throw new ArgumentException("Nicht vorhanden: " + key);
        }
    }

    public class ObjectCollection : ComList<object>
    {
        internal ObjectCollection() { }
        public void Add(object entity) => Items.Add(entity);
        public void Clear() => Items.Clear();
    }

    public class ObjectsEnumerator : ComList<object>
    {
        internal ObjectsEnumerator(IEnumerable<object> items) : base(items) { }
    }

    public class DocumentsEnumerator : ComList<Document>
    {
        internal DocumentsEnumerator(IEnumerable<Document> items) : base(items) { }
    }

    public class NameValueMap
    {
        private readonly List<KeyValuePair<string, object>> items = new List<KeyValuePair<string, object>>();
        internal NameValueMap() { }
        public int Count => items.Count;
        public Indexer<int, string> Name => new Indexer<int, string>(i => items[i - 1].Key);
        public Indexer<object, object> Value => new Indexer<object, object>(key => key is int i
            ? items[i - 1].Value
            : items.First(p => p.Key == (string)key).Value);
        public void Add(string name, object value) => items.Add(new KeyValuePair<string, object>(name, value));
    }
}
