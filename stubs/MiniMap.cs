// Stand-in for the mini map asset: the map, which the game enables, and the items shown on it.
using UnityEngine;

public class bl_MiniMap : MonoBehaviour { }

public class bl_MiniMapItem : MonoBehaviour
{
    // Takes the item off the map.
    public void DestroyItem(bool inmediate) { enabled = false; }
}
