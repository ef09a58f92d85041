/*
 * Holds one cached item: its key, creation and expiry times, a string payload and an optional
 * attribute table. The constructor sets only the key and times, and the public properties give
 * read-only access to the internal fields.
 */
namespace AliasEditor
{
    using System;
    using System.Collections;
    using System.Collections.Generic;

    internal class CacheEntry
    {
        /// <summary>
        /// The constructor does not set this, so Payload returns null until code assigns the field.
        /// </summary>
        internal string PayloadValue;
        internal DateTime CreatedAt;
        internal DateTime ExpiresAt;
        internal string EntryKey;
        internal Hashtable AttributeTable;

        internal CacheEntry(string entryKey, DateTime createdAt, DateTime expiresAt)
        {
            this.EntryKey = entryKey;
            this.CreatedAt = createdAt;
            this.ExpiresAt = expiresAt;
        }

        public string Payload
        {
            get
            {
                return PayloadValue;
            }
        }

        public DateTime Created
        {
            get
            {
                return CreatedAt;
            }
        }

        public DateTime Expires
        {
            get
            {
                return ExpiresAt;
            }
        }

        public string Key
        {
            get
            {
                return EntryKey;
            }
        }

        public IDictionary Attributes
        {
            get
            {
                // The table is created on first read, so callers never get null.
                if (AttributeTable == null)
                {
                    AttributeTable = new Hashtable();
                }

                return AttributeTable;
            }
        }

        internal bool HasAttributes
        {
            get
            {
                // Reads the field rather than Attributes, so checking does not create a table;
                // returns false when the table is null or empty.
                if (AttributeTable != null)
                {
                    return AttributeTable.Count > 0;
                }
                return false;
            }
        }
    }
}
