// Stand-ins for two asset-store packages the scripts switch on and off: the waypoint mover SWS.splineMove
// and the minimap marker bl_MiniMapItem. Only their enabled flag is used; nothing moves or is drawn.
using UnityEngine;

namespace SWS
{
    public class splineMove : MonoBehaviour { }
}

public class bl_MiniMapItem : MonoBehaviour { }
