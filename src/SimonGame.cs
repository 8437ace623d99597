using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Simple memory game: click in the buttons in the same order shown in the sequence
/// REQUISITES: the emitting objects need a collider
/// </summary>
public class SimonGame : MonoBehaviour {


    [Header("Game Objects")]
    //object that emits when we point at it
    public GameObject[] objects;

    //objects for win/lose
    public GameObject winObject;
    public GameObject loseObject;
    public GameObject failObject;

    [Header("UI")]
    //text for the counter
    public Text sequenceCounter;

    //text for the fails counter
    public Text failsCounter;

    [Header("Game settings")]
    //lenght of the sequence to win
    public int SequenceLenght = 0;

    //number of fails allowed
    public int NumberOfAllowedFails = 0;

    //duration of the button animation
    public float animationDuration;

    [Header("Sounds")]
    //sound played when pressing objects
    public AudioClip mainSound;

    //sound played when win a new level
    public bool AutomaticPitchVariation;
    public AudioClip correctSound;

    //private game audiosource
    private AudioSource gameAudioSource;

    //number of active objects
    private int numberOfObjects;

    //array with current sequence of objects
    private int[] sequence;

    //position of the button to set greater adaptability
    private int position;

    //max position reached in the whole sequence
    private int top;

    //current animator
    private Animator anim;

    //number of fails acummulated
    private int failCounter;


    //if playing
    private bool playing;

    private bool flag;


    private bool animationRunning;

    private bool flag2;



    /// <summary>
    /// Start this instance.
    /// </summary>
    void Start () {
        //get the length of the array of emitting objects
        numberOfObjects = objects.Length;

        //get the audio source
        gameAudioSource = GetComponent<AudioSource>();

        //initialize the sequence array to the sequence length
        sequence = new int[SequenceLenght];

        gameAudioSource.clip = mainSound;
    }

    /// <summary>
    /// Plaies the full sequence.
    /// </summary>
    public void playFullSequence()
    {
        StartCoroutine(playSequence());
    }

    /// <summary>
    /// Plays the sequence
    /// </summary>
    /// <param name="numberOfObject">Number of object.</param>
    public void play(int numberOfObject)
    {
        // The number is 1-based, matching the button numbering used by callers; playInternal
        // subtracts one before indexing objects and sequence.
        //a finished game takes no presses
        if (!playing)
        {
            return;
        }
        StartCoroutine(playInternal(numberOfObject, true));
    }

    /// <summary>
    /// Plays the button and the complete sequence
    /// </summary>
    /// <returns>The internal.</returns>
    /// <param name="numberOfObject">Number of object.</param>
    IEnumerator playInternal(int numberOfObject, bool user)
    {
        //decrease the index in 1 to fit with the array
        numberOfObject--;

        gameAudioSource.clip = mainSound;


        //get the animator
        anim = objects[numberOfObject].GetComponent<Animator>();


        //play sound
        gameAudioSource.clip = mainSound;
        if(AutomaticPitchVariation)
        {
            // With pitch variation on, object index i plays at pitch 1 + 0.1 * (i + 1), so index 0
            // gives 1.1 and index 2 gives 1.3. playSequence uses the same formula, so each object
            // sounds the same when shown and when pressed.
            gameAudioSource.pitch = 1f + 0.1f * (numberOfObject +1);
        }
        
        gameAudioSource.Play();


        //get the animator component
        anim = objects[numberOfObject].GetComponent<Animator>();

        //play the animation
        anim.SetTrigger("trigger");

        //wait just a little because in some devices are not inmediate playing the aimation
        yield return new WaitForSeconds(0.4f);

        //wait the end of the animation
        while (anim.GetCurrentAnimatorStateInfo(0).normalizedTime < 0.95f)
            yield return null;

        //if the object is the same as in the sequence position
        if (numberOfObject == sequence[position])
        {
            //increase the sequence position
            position++;

            //if we have finished the sequence
            if (position == top)
            {
                

                //if we have finished de game
                if (top >= SequenceLenght)
                {
                    //game over you win
                    win();
                }
                //if we have not finished the game
                else
                {
                    //increase the sequence length for the next turn
                    top++;

                    //play the correct sound
                    gameAudioSource.clip = correctSound;
                    gameAudioSource.Play();

                    //wait 2s between sequences
                    yield return new WaitForSeconds(2);

                    //play sequence
                    StartCoroutine(playSequence());
                }
            }
        }
        //if is not the same button in the the sequence
        else
        {
            //acumulate fails
            failCounter++;

            //if the fails counter exist
            if (failsCounter != null)
            {
                failsCounter.text = failCounter.ToString();
            }

            //show the fail object
            failObject.SetActive(true);

            //wait 3 sec
            yield return new WaitForSeconds(3);

            //deactivate the fail object
            failObject.SetActive(false);

            //if the fails counter reaches the number of allowed fails
            if (failCounter >= NumberOfAllowedFails)
            {
                //game over you lose
                lose();
            }
            //if its not enough fails
            else
            {
                //play the sequence again
                StartCoroutine(playSequence());
            }
        }
    }

    /// <summary>
    /// Starts the game
    /// </summary>
    public void startGame()
    {
        //initializate some variables
        top = 1;
        // top starts at 1 so the first round shows one step; playSequence displays top - 1 as the
        // count of rounds already completed.
        failCounter = 0;

        //the game started
        playing = true;

        //desactivate win and lose objects
        winObject.SetActive(false);
        loseObject.SetActive(false);

        flag = false;


        //set the counters
        sequenceCounter.text = top + "/" + SequenceLenght;

        // failsCounter is written here without the null check used in playInternal, so startGame
        // needs this Text assigned.
        failsCounter.text = failCounter.ToString();


        //set the sequence with a random objects index
        for (int i = 0; i < SequenceLenght; i++)
        {
            // Indices are drawn from 0 to numberOfObjects - 1 (the upper bound of the integer
            // Random.Range is exclusive), and repeats are allowed. The array is sized in Start, so
            // startGame must run after Start.
            sequence[i] = Random.Range(0, numberOfObjects);

        }

        //play sequence
        StartCoroutine(playSequence());
    }

    /// <summary>
    /// Win the game
    /// </summary>
    void win()
    {
        //set the current state of the sequence
        if (sequenceCounter != null)
        {
            sequenceCounter.text = top + "/" + SequenceLenght;

        }

        //show the win object
        winObject.SetActive(true);
        playing = false;
    }

    /// <summary>
    /// Lose the game
    /// </summary>
    void lose()
    {
        //deactivate the last fail
        if (failObject != null)
        {
            failObject.SetActive(false);
        }

        //show the lose object
        loseObject.SetActive(true);
        playing = false;

        

    }



    //DEACTIVATE COLLIDERS
    void deactivateColliders()
    {
        foreach (GameObject objet in objects)
        {
            Collider col = objet.GetComponent<Collider>();
            col.enabled = false;
        }
    }

    //ACTIVATE COLLIDERS
    void activateColliders()
    {
        foreach (GameObject objet in objects)
        {
            Collider col = objet.GetComponent<Collider>();
            col.enabled = true;
        }
    }


    /// <summary>
    /// Plays the new sequence
    /// </summary>
    /// <returns>The sequence.</returns>
    IEnumerator playSequence()
    {
        // Colliders stay off while the sequence is shown, so presses cannot be registered
        // mid-playback; they come back on only after the last step's animation is 95% done.
        deactivateColliders();

        if (failObject != null)
        {
            //deactivate all fail objects
            failObject.SetActive(false);
            
        }

        //set the current state of the sequence
        if (sequenceCounter != null)
        {
            // This shows completed rounds, so the first round shows 0/SequenceLenght.
            sequenceCounter.text = (top - 1).ToString() + "/" + SequenceLenght;

        }


        //reset the sequence position
        position = 0;


        gameAudioSource.clip = mainSound;

        for (int i = 0; i < top; i++)
        {
            //play sound
            if (AutomaticPitchVariation)
            {
                gameAudioSource.pitch = 1f + 0.1f * (sequence[i] + 1);
            }
            gameAudioSource.Play();


            //get the animator component
            anim = objects[sequence[i]].GetComponent<Animator>();

            //play the animation
            anim.SetTrigger("trigger");

            //wait just a little because in some devices are not inmediate playing the aimation
            yield return new WaitForSeconds(0.2f);

            //wait the end of the animation
            while (anim.GetCurrentAnimatorStateInfo(0).normalizedTime < 0.95f)
                yield return null;
        }

        activateColliders();

    }
}
