using System;
using UnityEngine;

/// <summary>
/// Enum which contains the styles of box which are avaliable in menus.
/// </summary>
public enum BoxStyle {
	/// <summary>
	/// The long box - Used for the Level/Character overview box bottom middle.
	/// </summary>
	Long,
	/// <summary>
	/// The standard box - Used for most boxes around the game.
	/// </summary>
	Standard,
	/// <summary>
	/// The middle box - Used for the message windows in play.
	/// </summary>
	Middle,
	/// <summary>
	/// The short box - Used as alternative windows in cutscenes.
	/// </summary>
	Short
}
