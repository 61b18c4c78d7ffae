/*
 * Asset holding one batch's enemy prefabs and its optional power-up.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu]
public class EnemyBatchData : ScriptableObject
{
    public List<GameObject> enemies = new List<GameObject>();
    public powerUp powerUp;
}
