/*
 * An empty subclass that keeps all of EnemyWave's wave behaviour as it is.
 */
using UnityEngine;

public class EnemyWave1 : EnemyWave
{

}
