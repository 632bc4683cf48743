/*
 * Static fields are shared across instances; Unity neither serializes nor shows them.
 */
using UnityEngine;

public class GameConstant : MonoBehaviour
{
    public static int counter;
    public static bool soomlaInit = false;
}
