/*
 * Supplies a display name read from the assembly's resource file, using the key given to the
 * constructor. First it tries an exact ResourceManager lookup. If that fails, it scans the current
 * culture's resource set without regard to case. If neither finds a value, it returns an empty
 * string rather than the key.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Resources;
using System.Runtime.CompilerServices;
using System.Threading;

namespace DALBEBEX.Entities.Attributes
{
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Method | AttributeTargets.Property | AttributeTargets.Event)]
    public class LocalizedDisplayNameAttribute : DisplayNameAttribute
    {
        public override string DisplayName
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // A new ResourceManager is built on every read of DisplayName; nothing is cached
                // between calls.
                ResourceManager res = new ResourceManager("DALBEBEX.Properties.Resources", typeof(LocalizedDisplayNameAttribute).Assembly);
                string translation = res.GetString(base.DisplayName);
                // GetString returns null for a missing key, and a resource whose value is empty
                // also falls through to the scan.
                if (string.IsNullOrEmpty(translation))
                {
                    // With createIfNotExists false, a set is returned only if it is already
                    // loaded, and tryParents false skips fallback cultures, so null is possible.
                    ResourceSet set = res.GetResourceSet(Thread.CurrentThread.CurrentCulture, false, false);
                    if (object.ReferenceEquals(set, null))
                    {
                        return string.Empty;
                    }
                    else
                    {
                        foreach (var entry in set)
                        {
                            // Both sides are lowercased, so a key "width" matches the resource
                            // "WIDTH"; the first match in enumeration order wins.
                            var key = ((DictionaryEntry)entry).Key.ToString().ToLower();
                            var itemName = base.DisplayName.ToLower();
                            if (key.Equals(itemName))
                            {
                                return ((DictionaryEntry)entry).Value.ToString();
                            }
                        }
                        return string.Empty;
                    }
                }
                return translation;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public LocalizedDisplayNameAttribute(string resourceKey) : base(resourceKey)
        {
        }
    }
}
