using Unity.VisualScripting;
using UnityEngine;
using UnityEngine.WSA;
using TMPro;

public class ScoreTypingManager : MonoBehaviour
{
    //Local Variables
    public new string name;
    /// <summary>
    /// Played on every key press, including backspace and return.
    /// </summary>
    public AudioClip typingSound;

    private AudioSource typingAudio;
    private TextMeshProUGUI playerEntry;
    private string letterInput;

    void Start()
    {
        typingAudio = GetComponent<AudioSource>();
        playerEntry = GetComponent<TextMeshProUGUI>();
    }

    void Update()
    {
        // Any key press counts, so the sound plays even for keys that add no text.
        if (Input.anyKeyDown)
        {
            UpdateInputDisplay();
        }

    }

    //When input is given, update the input display
    void UpdateInputDisplay()
    {
        typingAudio.PlayOneShot(typingSound);

        // Length check keeps Substring from being called on an empty entry.
        if (Input.GetKeyDown("backspace") && playerEntry.text.Length > 0) {
            playerEntry.text = playerEntry.text.Substring(0, playerEntry.text.Length - 1);
        }
        else if (Input.GetKeyDown("return") && playerEntry.text.Length > 1)
        {
            //submit score
            CustomEvent.Trigger(GameObject.FindGameObjectWithTag("GameOver"), "SetScore", playerEntry.text);
        }
        else if (!Input.GetKeyDown("backspace") && !Input.GetKeyDown("return"))
        {
            // inputString holds the characters typed this frame, so it can be empty for
            // non-character keys and nothing is added; backspace and return never add theirs.
            letterInput = Input.inputString;
            playerEntry.text += letterInput;
        }
    }
    
}
