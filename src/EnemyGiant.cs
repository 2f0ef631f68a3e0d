/*
 * A shielded enemy that inherits all of its behaviour from EnemyShield.
 */
using UnityEngine;

public class EnemyGiant : EnemyShield {

}
