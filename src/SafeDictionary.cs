/*
 * A Dictionary whose indexer getter returns default(TValue) for a missing key instead of throwing
 * KeyNotFoundException.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

[Serializable]
internal class SafeDictionary<TKey, TValue> : Dictionary<TKey, TValue>
{
    public SafeDictionary()
    {
    }

    /// <summary>
    /// Serialization constructor that lets the base Dictionary restore its contents during
    /// deserialization.
    /// </summary>
    public SafeDictionary(SerializationInfo information, StreamingContext context)
        : base(information, context)
    {
    }

    /// <summary>
    /// The indexer is hidden with new, not overridden, so a reference typed as Dictionary still
    /// throws on missing keys, and a null key still makes TryGetValue throw.
    /// </summary>
    public new TValue this[TKey key]
    {
        get
        {
            TValue value;
            if (TryGetValue(key, out value))
            {
                return value;
            }

            return default(TValue);
        }
        set
        {
            base[key] = value;
        }
    }
}
