/*
 * Asset pairing an enemy prefab with a spawnBatch distance value.
 */
using UnityEngine;

[CreateAssetMenu]
public class EnemyData : ScriptableObject
{
    public GameObject preFab;
    public spawnBatch batch;
}
