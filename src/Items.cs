/*
 * Kinds of held items; MenuObject uses their integer order, from OneUp as 0 to Star as 10, as
 * sprite indices.
 */
using UnityEngine;

public class Items : MonoBehaviour
{
    public enum item
    {
        OneUp,
        Branch,
        DeadGoomba,
        Flower,
        Gamepad,
        Shroom,
        Coin,
        PokeEmpty,
        PokeFull,
        Rock,
        Star
    }
}
