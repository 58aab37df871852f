// Stand-ins for the other plug-ins the scripts name: EasyTouch (touch input switch),
// MultiKeyDictionary (a dictionary with a two-part key), and the namespaces DG.Tweening (DOTween)
// and Cryption, which src names in a using directive and nothing else.
using System.Collections.Generic;

public class EasyTouch
{
    static bool enable = true;
    public static void SetEnabled(bool enable) { EasyTouch.enable = enable; }
    public static bool GetEnabled() { return enable; }
}

namespace MultiKeyDictionary
{
    public class MultiKeyDictionary<K1, K2, V>
    {
        readonly Dictionary<(K1, K2), V> data = new Dictionary<(K1, K2), V>();
        public V this[K1 key1, K2 key2] { get { return data[(key1, key2)]; } }
        public bool ContainsKey(K1 key1, K2 key2) { return data.ContainsKey((key1, key2)); }
        public void Add(K1 key1, K2 key2, V value) { data.Add((key1, key2), value); }
    }
}

namespace DG.Tweening
{
    internal static class Marker { }
}

namespace Cryption
{
    internal static class Marker { }
}
