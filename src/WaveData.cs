/*
 * Asset describing one wave: its enemy batches in spawn order and its banner text.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu]
public class WaveData : ScriptableObject
{
    public List<EnemyBatchData> enemyBatches = new List<EnemyBatchData>();
    public string waveUIText;
}
