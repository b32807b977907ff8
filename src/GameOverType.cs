/*
 * Reasons a game can end, running out of gas or crashing, with None for no ending yet.
 */
using UnityEngine;

public enum GameOverType{
	None,
	OutOfGas,
	Crash
}
