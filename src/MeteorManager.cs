using UnityEngine;

/// <summary>
/// Empty component with no behaviour; meteor logic sits in TypingManager and WaveManager.
/// </summary>
public class MeteorManager : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
