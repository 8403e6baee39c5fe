/*
 * Adds nothing to EnemyWave and uses its layouts and spawning unchanged.
 */
using UnityEngine;

public class EnemyWave0 : EnemyWave
{
}
