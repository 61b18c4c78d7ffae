using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using TMPro;
using Unity.VisualScripting;

//This script checks all the player's inputs and triggers the appropriate actions based on the player's inputs (such as typing the word correctly or incorrectly)
public class TypingManager : MonoBehaviour
{
    //Local Variables
    //Lists for managing random words
    List<string> Words = new List<string>();
    List<string> MeteorWords = new List<string>();
    /// <summary>
    /// Public so the pool can be inspected; entries are removed as words are used and refilled from
    /// the file.
    /// </summary>
    public List<string> PowerUpWords = new List<string>();

    //Strings for input and prompting
    string letterInput = "";
    string currentWord = "";
    string powerUpWord = "";
    string newWord = "";
    string newPowerUpWord = "";

    //Scene UI Variables
    TextMeshProUGUI textPrompt;
    TextMeshProUGUI powerUpTextPrompt;
    TextMeshProUGUI meteorTextPrompt;
    TextMeshProUGUI textEntry;

    //Animator Variables
    Animator textEntryAnimator;
    Animator ammoGainAnimator;

    //Word Arrays
    string[] WordArray;
    string[] MeteorWordArray;
    string[] PowerUpWordArray;

    //Gameobjects
    GameObject player;
    GameObject typingBar;
    GameObject score;
    GameObject meteor;

    //Audio Variables
    AudioSource typingAudio;
    public AudioClip typingSound;
    public AudioClip failureSound;
    public AudioClip correctSound;
    public AudioClip addbombSound;

    //Debounce variables
    public float timeLeftOnReset;
    
    //Power Ups
    public float powerUpRamp = 3; //Used for power up bar
    /// <summary>
    /// Counts correct words and power-up words in a row; it never goes back to zero here.
    /// </summary>
    int streakLength = 0;
    /// <summary>
    /// Also scales the bar: each streak step adds maxStreak to the fill amount.
    /// </summary>
    public float maxStreak = 5; //how many words must be completed in a row to trigger a power up

    public float powerUpDuration = 10;
    public bool isMeteorWave = false;
    public string meteorWord;
    powerUp currentPowerUp;
    bool isPowerUpLive = false;
    float powerUpTime = 0;

    //Debugging
    Animator meteorPanelAnim;

    private void Start()
    {
        player = GameObject.FindGameObjectWithTag("Player");
        typingBar = GameObject.FindGameObjectWithTag("BarUI");
        score = GameObject.FindGameObjectWithTag("Score");
        // Found first because StartMeteorEvent later needs this animator.
        meteorPanelAnim = GameObject.FindGameObjectWithTag("MeteorPanel").GetComponent<Animator>();

        typingAudio = GetComponent<AudioSource>();

        // Each file must be read before its list is filled from the array.
        PopulateArray();
        PopulateWordList();

        PopulatePowerUpArray();
        PopulatePowerUpList();

        PopulateMeteorArray();
        PopulateMeteorWordList();

        textPrompt = GameObject.FindGameObjectWithTag("LetterPrompt").GetComponent<TextMeshProUGUI>();
        powerUpTextPrompt = GameObject.FindGameObjectWithTag("PowerUpPrompt").GetComponent<TextMeshProUGUI>();

        textEntry = GameObject.FindGameObjectWithTag("TextEntry").GetComponent<TextMeshProUGUI>();
        textEntryAnimator = GameObject.FindGameObjectWithTag("TextEntry").GetComponent<Animator>();

        // Needs textPrompt and textEntry, so it has to come after those lookups.
        UpdatePromptDisplay(0);
    }

    void Update()
    {
        if (Input.anyKeyDown)
        {
            UpdateInputDisplay();
        }
        
        

        // Counts down the one-second delay set when return is pressed.
        if (timeLeftOnReset > 0)
        {
            timeLeftOnReset -= Time.deltaTime;
        }

        // When the countdown passes zero the entry is cleared once and the timer is parked at
        // zero.
        if (timeLeftOnReset < 0)
        {
            textEntry.text = "";
            timeLeftOnReset = 0;
        }
    }

    //Populates the dynamic word list
    void PopulateWordList()
    {
        for (int i = 0; i < WordArray.Length; i++)
        {
            Words.Add(WordArray[i]);
        }
    }

    //Populates the dynamic Meteor word list
    void PopulateMeteorWordList()
    {
        for (int i = 0; i < MeteorWordArray.Length; i++)
        {
            MeteorWords.Add(MeteorWordArray[i]);
        }
    }

    //Populates the dynamic word list
    void PopulatePowerUpList()
    {
        for (int i = 0; i < PowerUpWordArray.Length; i++)
        {
            PowerUpWords.Add(PowerUpWordArray[i]);
        }
    }

    //Fills the WordArray with words from the Words text file
    void PopulateArray()
    {
        // Relative path, so the file is looked up against the process working directory rather
        // than the project assets.
        WordArray = File.ReadAllLines("Words.txt");
    }

    //Fills the MeteorWordArray with words from the Meteor words text file
    void PopulateMeteorArray()
    {
        MeteorWordArray = File.ReadAllLines("MeteorWords.txt");
    }

    //Fills the PowerUpWordArray with words from the PowerUp words text file
    void PopulatePowerUpArray()
    {
        PowerUpWordArray = File.ReadAllLines("PowerUpWords.txt");
    }

    //When input is given, update the input display
    void UpdateInputDisplay()
    {
        typingAudio.PlayOneShot(typingSound);

        // Return never submits anything; words are checked on every keystroke, so return only
        // marks a miss and clears after a delay.
        if (Input.GetKeyDown("return")) {
            //On enter key, trigger the incorrect animation and reset string
            textEntryAnimator.SetTrigger("Incorrect");
            timeLeftOnReset = 1;
        }
        else if (Input.GetKeyDown("backspace")) {
            //On backspace, remove last character
            if (textEntry.text.Length > 0)
                textEntry.text = textEntry.text.Substring(0, textEntry.text.Length - 1);
        }
        else if (Input.GetKeyDown("delete"))
        {
            //On delete, clear input
            textEntry.text = "";
        }
        else if (!Input.GetKeyDown("escape"))
        {
            letterInput = Input.inputString;
            textEntry.text += letterInput;

            // Meteor words take priority, then the power-up word, then the regular prompt, so one
            // input can only trigger one of them.
            if (isMeteorWave && textEntry.text == meteorWord)
            {
                CustomEvent.Trigger(meteor, "TakeDamage");

                //Check for start of next meteor wave
                StartCoroutine("CheckMeteorWave");
            }
            else if (isPowerUpLive && textEntry.text == powerUpWord)
            {
                ExecutePowerUp();
            }
            else if(textEntry.text == currentWord)
            {
                //check if you are in meteor mode
                if(GameObject.FindGameObjectWithTag("Meteor") == null)
                {
                    //If no meteor exists, spawn new word
                    streakLength++;
                    typingAudio.PlayOneShot(correctSound);
                    // Worth 100 points per letter, so a 5-letter word gives 500.
                    CustomEvent.Trigger(score, "UpdateScore", currentWord.Length * 100);

                    // The argument is ignored by UpdatePromptDisplay.
                    UpdatePromptDisplay(3);
                }
            }
        }
    }

    //A destroyed meteor is only gone at the end of the frame, so it is checked then
    public IEnumerator CheckMeteorWave()
    {
        yield return new WaitForEndOfFrame();

        if (meteor != null)
        {
            UpdateMeteorWord();
        }
        else
        {
            // No meteor left ends meteor mode; otherwise another one has appeared and
            // takes over as the target.
            if (GameObject.FindGameObjectWithTag("Meteor") == null)
            {
                //Disable meteor mode and bring back the regular prompt.
                isMeteorWave = false;
                UpdatePromptDisplay(0);
            }
            else
            {
                StartMeteorEvent();
            }
            
        }
    }

    public void UpdatePromptDisplay(int ammoAmount)
    {
        //Update the typing bar image
        if(streakLength > maxStreak)
        {
            CustomEvent.Trigger(typingBar, "FillBar", maxStreak * powerUpRamp);
        }
        else
        {
            CustomEvent.Trigger(typingBar, "FillBar", maxStreak * streakLength);
        }

        //Update the text prompt and remove the new word from the word list.
        newWord = Words[Random.Range(0, Words.Count)];
        // Drawing removes the word so it cannot repeat until the list has been used up and
        // refilled.
        Words.Remove(newWord);
        textEntry.text = "";

        textPrompt.text = newWord;
        currentWord = newWord;

        // Refill happens after the draw, so the list is never empty for the next call.
        if(Words.Count == 0)
        {
            PopulateWordList();
        }
    }

    public void StartMeteorEvent()
    {
        //Start Meteor Typing Mode.
        isMeteorWave = true;
        //Reveal Meteor
        meteorPanelAnim.SetTrigger("StartMeteor");
        // The meteor must already be in the scene when this runs, or the reference is null.
        meteor = GameObject.FindGameObjectWithTag("Meteor");
        //Update Text Prompt
        UpdateMeteorWord();
    }

    public void UpdateMeteorWord()
    {
        // Shares textPrompt with the regular word and overwrites it.
        meteorWord = MeteorWords[Random.Range(0, MeteorWords.Count)];
        MeteorWords.Remove(meteorWord);
        textPrompt.text = meteorWord;
        textEntry.text = "";

        //Refill the Meteor word list if needed
        if (MeteorWords.Count == 0)
        {
            PopulateMeteorWordList();
        }
    }

    /// <summary>
    /// Called per batch; a newer power-up replaces any pending one and its word.
    /// </summary>
    public void SpawnPowerUpWord(powerUp newPowerUp)
    {
        //Trigger UI Change
        CustomEvent.Trigger(gameObject, "PowerupDescription", newPowerUp);
        //Update powerup state
        currentPowerUp = newPowerUp;
        isPowerUpLive = true;

        //Spawn new word
        newPowerUpWord = PowerUpWords[Random.Range(0, PowerUpWords.Count)];
        PowerUpWords.Remove(newPowerUpWord);
        
        powerUpTextPrompt.text = newPowerUpWord;
        powerUpWord = newPowerUpWord;

        // Refills once the pool is empty so the next draw cannot index an empty list.
        if (PowerUpWords.Count == 0)
        {
            PopulatePowerUpList();
        }
    }

    public void ExecutePowerUp()
    {
        //Award Points
        streakLength++;
        typingAudio.PlayOneShot(correctSound);
        // Worth 100 points per letter of the power-up word.
        CustomEvent.Trigger(score, "UpdateScore", powerUpWord.Length * 100);
        //Remove UI
        powerUpTextPrompt.text = "";
        textEntry.text = "";
        //Reset State
        isPowerUpLive = false;
        // The switch only fires a Visual Scripting event on this object; none falls through to
        // default and does nothing.
        switch (currentPowerUp)
        {
            default:
                break;
            case powerUp.freeze:
                CustomEvent.Trigger(gameObject, "Freeze");
                //Use powerup
                break;
            case powerUp.pierce:
                CustomEvent.Trigger(gameObject, "Pierce");
                //Use powerup
                break;
            case powerUp.cowbell:
                CustomEvent.Trigger(gameObject, "Cowbell");
                //Use Powerup
                break;
            case powerUp.boardWipe:
                CustomEvent.Trigger(gameObject, "BoardWipe");
                break;
        }
    }

    public void ClearPowerUp()
    {
        powerUpTextPrompt.text = "";
        isPowerUpLive = false;
    }
}
