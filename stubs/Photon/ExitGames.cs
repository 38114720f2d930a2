// Stand-in for Photon3Unity3D (ExitGames.Client.Photon): the Hashtable used for custom properties,
// DebugLevel and ConnectionProtocol.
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

        public override string ToString()
        {
            var parts = new List<string>();
            foreach (var pair in this) parts.Add("(" + pair.Key + ")=" + (pair.Value ?? "null"));
            return "{" + string.Join(", ", parts) + "}";
        }
    }

    public enum DebugLevel : byte { OFF = 0, ERROR = 1, WARNING = 2, INFO = 3, ALL = 5 }

    public enum ConnectionProtocol : byte { Udp = 0, Tcp = 1 }
}
