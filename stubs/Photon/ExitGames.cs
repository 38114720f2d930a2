// Stand-in for Photon3Unity3D (ExitGames.Client.Photon): the Hashtable used for custom properties
// and DebugLevel.
using System.Collections.Generic;

namespace ExitGames.Client.Photon
{
    /// <summary>Photon's Hashtable: a dictionary whose indexer gives null for a missing key.</summary>
    public class Hashtable : Dictionary<object, object>
    {
        public Hashtable() { }
        public Hashtable(int capacity) : base(capacity) { }

        public new object this[object key]
        {
            get { object value; return TryGetValue(key, out value) ? value : null; }
            set { base[key] = value; }
        }
    }

    public enum DebugLevel : byte { ERROR = 1, WARNING = 2 }
}
