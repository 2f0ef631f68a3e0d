/*
 * Two AI player states: waiting for the player, or chasing.
 */
using UnityEngine;

public enum AIPlayerState
{
	WaitForPlayer,
	Chase
}
