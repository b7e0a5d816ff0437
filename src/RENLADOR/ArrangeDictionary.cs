/*
 * Keeps key–value pairs in insertion order in two parallel lists that share indexes, so every
 * lookup is a linear scan. Adding or inserting a key that already exists first removes the old
 * pair, which moves the key to its new position.
 */
using System;
using System.Collections.Generic;

namespace RENLADOR
{
    public class ArrangeDictionary<TKey, TValue>
    {
        /// <summary>
        /// Add, Insert, RemoveAtIndex and Clear keep this equal to the list lengths. Editing the
        /// lists returned by Keys or Values leaves it unchanged.
        /// </summary>
        private int m_iCount;

        List<TKey> m_liKeys;

        List<TValue> m_liValues;

        public ArrangeDictionary()
        {
            m_liKeys = new List<TKey>();
            m_liValues = new List<TValue>();
            m_iCount = 0;
        }

        public int Count
        {
            get
            {
                return m_iCount;
            }
        }

        /// <summary>
        /// Returns the internal list itself, not a copy.
        /// </summary>
        public List<TKey> Keys
        {
            get { return m_liKeys; }
        }

        public List<TValue> Values
        {
            get { return m_liValues; }
        }

        public void Add(TKey key, TValue value)
        {
            // Removing first keeps keys unique and sends a re-added key to the end: adding A, B,
            // then A again gives the order B, A.
            Remove(key);
            m_liKeys.Add(key);
            m_liValues.Add(value);
            m_iCount += 1;
        }

        public void InsertAtFirst(TKey key, TValue value)
        {
            Insert(0, key, value);
        }

        public void Insert(int nIndex, TKey key, TValue value)
        {
            // The index is clamped after the old entry has been removed. For example, inserting
            // the existing key A into A, B, C at index 10 clamps to 2 and gives B, C, A.
            Remove(key);
            if (m_liKeys.Count == m_liValues.Count)
            {
                if (nIndex < 0)
                {
                    nIndex = 0;
                }
                if (nIndex > m_liKeys.Count)
                {
                    nIndex = m_liKeys.Count;
                }
                m_liKeys.Insert(nIndex, key);
                m_liValues.Insert(nIndex, value);
                m_iCount++;
            }

        }

        public bool ContainsKey(TKey key)
        {
            return m_liKeys.Contains(key);
        }

        public bool ContainsValue(TValue value)
        {
            return m_liValues.Contains(value);
        }

        public int IndexOf(TKey key)
        {
            return m_liKeys.IndexOf(key);
        }

        public void Remove(TKey key)
        {
            // A missing key gives -1, which RemoveAtIndex ignores, so removing an absent key does
            // nothing.
            int index = m_liKeys.IndexOf(key);
            RemoveAtIndex(index);
        }

        public void RemoveAtFirst()
        {
            RemoveAtIndex(0);
        }

        public void RemoveAtIndex(int index)
        {
            // Out-of-range indexes are ignored, so RemoveAtFirst on an empty collection does
            // nothing.
            if (index >= 0 && index < m_liKeys.Count && m_liKeys.Count == m_liValues.Count)
            {
                m_liKeys.RemoveAt(index);
                m_liValues.RemoveAt(index);
                m_iCount -= 1;
            }
        }

        public void UpdateValue(TKey key, TValue newValue)
        {
            int index = m_liKeys.IndexOf(key);
            if (index >= 0)
            {
                // A missing key is ignored rather than added.
                m_liValues[index] = newValue;
            }
        }

        public void Clear()
        {
            m_liKeys.Clear();
            m_liValues.Clear();
            m_iCount = 0;
        }

        public TKey GetKey(int index)
        {
            if (index >= 0 && index < m_liKeys.Count)
            {
                return m_liKeys[index];
            }
            else
            {
                throw new IndexOutOfRangeException();
            }
        }

        public TValue GetValue(int index)
        {
            if (index >= 0 && index < m_liValues.Count)
            {
                return m_liValues[index];
            }
            else
            {
                throw new IndexOutOfRangeException();
            }
        }

        public TValue this[TKey key]
        {
            get
            {
                // A missing key throws IndexOutOfRangeException. The indexer has no setter, so
                // values change only through UpdateValue.
                int index = m_liKeys.IndexOf(key);
                if (index >= 0)
                {
                    return m_liValues[index];
                }
                else
                {
                    throw new IndexOutOfRangeException();
                }
            }
        }


    }
}
