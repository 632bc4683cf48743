/*
 * Holds a static dead-player flag that outlives scene loads; tests set it directly.
 */
using UnityEngine;

public class PlayerScript : MonoBehaviour
{
    public static bool isPlayerDead;
}
