using System;

/// <summary>
/// Enum containing all avaliable achievements in the game.
/// </summary>
public enum Achievement {
    /// <summary>
    /// Values count up from zero in this order, so append new achievements last.
    /// </summary>
    Strangelove,
    Mechanic,
    Grave,
    Survivor,
    Nothing,
    Sokobot,
    Cannon,
    Racer,
    Twins,
    Syringe,
    Mothership,
    Portals,
    Motherkill,
    Delivery
}
