/*
 * Tags for what the player holds; FlagManager collects them and passes them to Actions to filter
 * the menu.
 */
using UnityEngine;

public class Conditions : MonoBehaviour
{
    public enum Condition {
        Any,
        Item,
        EmptyHanded,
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
        Star,
        chocolate
    }
}
