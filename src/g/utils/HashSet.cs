/*
 * Provides a set on top of Dictionary, storing every key with one shared sentinel object so
 * membership is just key presence. Contains treats a missing key as false by catching
 * KeyNotFoundException, Add stores a key only when absent and returns false for duplicates, and
 * Values returns the dictionary's live key collection, which reflects later changes.
 */
using System;
using System.Collections.Generic;

namespace g.utils
{
    public class HashSet<TKey>
    {
        private Dictionary<TKey, object> dictionary;
        private static object FillObject = new object();

        public HashSet()
        {
            this.dictionary = new Dictionary<TKey, object>();
        }

        public HashSet(int capacity)
        {
            this.dictionary = new Dictionary<TKey, object>(capacity);
        }

        public int Count
        {
            get { return dictionary.Count; }
        }

        public bool Contains(TKey t)
        {
            try
            {
                return (dictionary[t] == HashSet<TKey>.FillObject);
            }
            catch (KeyNotFoundException)
            {
                return false;
            }
        }

        public bool Add(TKey t)
        {
            if (!this.Contains(t))
            {
                dictionary[t] = HashSet<TKey>.FillObject;
                return true;
            }
            return false;
        }

        public void Clear()
        {
            dictionary.Clear();
        }

        public Dictionary<TKey, object>.KeyCollection Values()
        {
            return dictionary.Keys;
        }
    }
}
