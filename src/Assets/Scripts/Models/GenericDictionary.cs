/*
 * A sorted dictionary whose indexer returns the default value, such as null, for a missing key
 * instead of throwing.
 */
using System.Collections.Generic;

namespace Assets.Scripts.Models
{
    public class GenericDictionary<TKey, TValue> : SortedDictionary<TKey, TValue>
    {
        public TValue this[TKey key]
        {
            get
            {
                return (ContainsKey(key)) ? base[key] : default(TValue);
            }
            set
            {
                base[key] = value;
            }
        }
    }
}
