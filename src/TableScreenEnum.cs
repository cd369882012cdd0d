/*
 * Names the two table screens: home and game.
 */
using UnityEngine;
public enum TableScreenEnum
{
    HOME,
    GAME
};
