/*
 * Enumerates four Android environments, numbered zero to three by declaration order.
 */
using UnityEngine;

public enum AndroidEnvironment {
    GooglePlay,
    Ouya,
    GameStick,
    Amazon
}
