/*
 * A ConcurrentDictionary whose indexer getter returns default(TValue) for a null or missing key
 * instead of throwing, while the setter adds or overwrites as the base indexer does.
 */
using System;
using System.Collections.Concurrent;

[Serializable]
internal class SafeConcurrentDictionary<TKey, TValue> : ConcurrentDictionary<TKey, TValue>
{
    /// <summary>
    /// The indexer hides the base one rather than overriding it, so code holding a
    /// ConcurrentDictionary reference gets the base behaviour.
    /// </summary>
    public new TValue this[TKey key]
    {
        get
        {
            if (key == null)
            {
                return default(TValue);
            }

            TValue value;
            TryGetValue(key, out value);
            return value;
        }
        set
        {
            base[key] = value;
        }
    }
}
