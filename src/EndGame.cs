/*
 * Types buildString into briefingText one character per characterDelay seconds and stops
 * typingSource once the last character appears.
 */
using UnityEngine;

public class EndGame : MonoBehaviour {

    public TextMesh briefingText;
    public SpriteRenderer briefingBackground;
    public float characterDelay;
    public int currentCharacter;
    public string buildString;
    public AudioSource typingSource;

    protected float charDelayLeft;

	// Use this for initialization
	void Start () {
        // Time.deltaTime scales with timeScale, so a zero scale would freeze the typing.
        Time.timeScale = 1;
	}
	
    protected void TypingText()
    {
        if (currentCharacter < buildString.Length)
        {
            charDelayLeft -= Time.deltaTime;
            // Loops so that a long frame can add several characters, and a zero delay types the
            // whole string at once. An empty string types nothing and leaves typingSource playing.
            while (charDelayLeft <= 0)
            {
                charDelayLeft += characterDelay;
                briefingText.text += buildString[currentCharacter];
                currentCharacter++;
                if (currentCharacter == buildString.Length)
                {
                    typingSource.Stop();
                    break;
                }
            }
        }
    }

	// Update is called once per frame
	void Update () {
        TypingText();
	}
}
