/*
 * Lists the situations the player can be in; None is first, so it is the enum's default value.
 */
using UnityEngine;

public class Situations : MonoBehaviour{
    public enum Situation{//Liste des différentes situations possibles
        None,
        Pit,
        Wall,
        Mob,
        OnPipe,
        OnSecretPipe,
        Bloc,
        Bush,
        Flag,
        Cloud,
        TiedMob,
        Rope,
        Pad,
        OneUp,
        Branch,
        DeadGoomba,
        Flower,
        Shroom,
        Coin,
        PokeEmpty,
        PokeFull,
        Rock,
        Star
    }
}
