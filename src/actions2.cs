/*
 * Provides public actions that switch GameObjects on and off, play and stop sounds, set an
 * Animator "state" integer, load or reload scenes, open a URL, play a full-screen movie and write
 * or clear PlayerPrefs. Objects and sounds are addressed by 1-based numbers: objSelector turns an
 * object number into an index in objects, and sound numbers 1 to 5 select the AudioSources that
 * Start adds. Start appends this GameObject to objects and creates those sources, so it must run
 * before any numbered call. When restoreSceneFunction is set, Start also takes a snapshot of every
 * found object's transform and active flag, and restoreScene writes that snapshot back.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class actions2 : MonoBehaviour
{
    public GameObject[] objects;
    public AudioClip[] sounds;
    public bool restoreSceneFunction;
    [Header("Full screen video")]
    public string MoviePath;
    public bool exitVideoOnTouch;
    [Header("URL")]
    public string UrlWebAddress;
    [Header("Load process")]
    public GameObject loadingIndicator; // "loading" element

    /// <summary>
    /// Backing value for Fuel, stored scaled: setting Fuel to 2 stores 20 here, and reading Fuel
    /// then gives 35.
    /// </summary>
    private int fuel = 0;

    public int Fuel
    {
        get { return fuel + 15; }
        set { fuel = value * 10; }
    }

    /// <summary>
    /// One AudioSource per sound slot, created in Start only when sounds holds that many clips;
    /// slots beyond the array length stay null.
    /// </summary>
    private AudioSource audio0;
    private AudioSource audio1;
    private AudioSource audio2;
    private AudioSource audio3;
    private AudioSource audio4;

    private int i;

    private int objectsCounter;

    /// <summary>
    /// Snapshot filled by scenePhoto and read back by restoreScene, keyed by GameObject so that a
    /// repeated snapshot overwrites earlier entries.
    /// </summary>
    private Dictionary<GameObject, Vector3> current_obj_trans_value = new Dictionary<GameObject, Vector3>();
    private Dictionary<GameObject, Quaternion> current_obj_rotation_value = new Dictionary<GameObject, Quaternion>();
    private Dictionary<GameObject, Vector3> current_obj_scale_value = new Dictionary<GameObject, Vector3>();
    private Dictionary<GameObject, bool> current_obj_active_value = new Dictionary<GameObject, bool>();


    private void Start()
    {
        // Appends this GameObject after the objects set in the inspector, so objectsCounter
        // becomes its index; with three objects, index 3 is this one and both objSelector(0) and
        // objSelector(4) return it.
        objectsCounter = objects.Length;
        System.Array.Resize(ref objects, objectsCounter + 1);
        objects[objectsCounter] = this.gameObject;

        if (sounds.Length > 0)
        {
            // The first clip is not assigned here; playSound(1) assigns sounds[0] each time it
            // plays.
            this.audio0 = this.gameObject.AddComponent<AudioSource>();
        }

        if (sounds.Length > 1)
        {
            this.audio1 = this.gameObject.AddComponent<AudioSource>();
            this.audio1.clip = this.sounds[1];
        }

        if (sounds.Length > 2)
        {
            this.audio2 = this.gameObject.AddComponent<AudioSource>();
            this.audio2.clip = this.sounds[2];
        }

        if (sounds.Length > 3)
        {
            this.audio3 = this.gameObject.AddComponent<AudioSource>();
            this.audio3.clip = this.sounds[3];
        }

        if (sounds.Length > 4)
        {
            this.audio4 = this.gameObject.AddComponent<AudioSource>();
            this.audio4.clip = this.sounds[4];
        }

        if (restoreSceneFunction)
        {
            this.scenePhoto();
        }
    }

    /// <summary>
    /// Object numbers are 1-based and go through objSelector; a number above the resized array
    /// length throws IndexOutOfRangeException.
    /// </summary>
    public void activateObject(int objNumber)
    {
        int p = objSelector(objNumber);
        objects[p].SetActive(true);
    }

    public void deactivateObject(int objNumber)
    {
        int p = objSelector(objNumber);
        objects[p].SetActive(false);
    }

    public void loadScene(string sceneName)
    {
        // Starting the coroutine by name lets StopCoroutine("asyncLoad") cancel it.
        StartCoroutine("asyncLoad", sceneName);
    }

    public void logMessage(GameObject objeto)
    {
        Debug.Log(objeto.name);
    }

    public void openURL()
    {
        Application.OpenURL(UrlWebAddress);
    }

    public void playFullScreenVideo()
    {
        // Forces landscape before playback; PlayVideoCoroutine switches back to portrait
        // afterwards.
        Screen.orientation = ScreenOrientation.Landscape;
        StartCoroutine(PlayVideoCoroutine(MoviePath));
    }

    public void playSound(int soundNumber)
    {
        // Sound number n plays slot n-1; numbers outside 1 to 5 do nothing.
        switch (soundNumber)
        {
            case 1:
                this.audio0.clip = this.sounds[0];
                this.audio0.Play();
                break;
            case 2:
                this.audio1.Play();
                break;
            case 3:
                this.audio2.Play();
                break;
            case 4:
                this.audio3.Play();
                break;
            case 5:
                this.audio4.Play();
                break;
            default:
                break;
        }
    }

    public void resetGame()
    {
        // Removes every stored PlayerPrefs key, including the ones ActiveAll writes.
        PlayerPrefs.DeleteAll();
    }

    public void ActiveAll()
    {
        PlayerPrefs.SetInt("01Recibidor", 1);
        PlayerPrefs.SetInt("02LlanurasDelTiempo", 1);
        PlayerPrefs.SetInt("03BosqueDeLaDuquesa", 1);
        PlayerPrefs.SetInt("04RosaledaDeMarzo", 1);
        PlayerPrefs.SetInt("05CiudadDeCorazones", 1);
    }
    public void reloadScene()
    {
        UnityEngine.SceneManagement.SceneManager.LoadScene(UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
    }

    public void restoreScene()
    {
        // Without the snapshot from Start the dictionaries are empty, so the call is refused with
        // an error.
        if (!restoreSceneFunction)
        {
            Debug.LogError("Books2AR managed error: you must activate 'restore scene function' to be able to restore the scene");
            return;
        }
        for (int i = 1; i <= 5; i++)
        {
            // Position and rotation are written back in world space, scale as localScale, then the
            // active flags.
            foreach (KeyValuePair<GameObject, Vector3> kvp in current_obj_trans_value)
            {
                kvp.Key.transform.position = kvp.Value;
            }
            foreach (KeyValuePair<GameObject, Quaternion> kvp in this.current_obj_rotation_value)
            {
                kvp.Key.transform.rotation = kvp.Value;
            }
            foreach (KeyValuePair<GameObject, Vector3> kvp in this.current_obj_scale_value)
            {
                kvp.Key.transform.localScale = kvp.Value;
            }
            foreach (KeyValuePair<GameObject, bool> kvp in this.current_obj_active_value)
            {
                kvp.Key.SetActive(kvp.Value);
            }
        }
    }

    public void startAnimation(string objNumberAndState)
    {

        // Expects "object.state" or "object.state.next"; a missing dot or a dot in the first
        // position is rejected.
        int dotPos = objNumberAndState.IndexOf(".");
        if (dotPos <= 0)
        {
            Debug.LogError("Books2ar managed error: animacion: falta punto al indicar objeto - animacion");
            return;
        }
        string obj = objNumberAndState.Substring(0, dotPos);
        // Length minus the object part and its dot is everything after the first dot, so "2.3.p"
        // gives state "3.p".
        string state = objNumberAndState.Substring(dotPos + 1, objNumberAndState.Length - (obj.Length + 1));

        dotPos = state.IndexOf(".");
        string time = null;
        // A second dot splits off the suffix: "3.p" becomes state "3" and time "p".
        if (dotPos > 0)
        {
            time = state.Substring(dotPos + 1, state.Length - (dotPos + 1));
            state = state.Substring(0, dotPos);
        }

        // int.Parse throws FormatException when either part is not a number.
        int objInt = int.Parse(obj);
        int stateInt = int.Parse(state);

        int p = objSelector(objInt);

        Animator anim = objects[p].GetComponent<Animator>();

        int currentState = 0;

        // if current state name is "p" saves current state to return it to the object after the temporarily animation
        if (time == "p")
        {
            currentState = anim.GetInteger("state");
        }

        anim.SetInteger("state", stateInt);


        // With a suffix, the state is written again after 0.2 s: back to the saved value for "p",
        // or to the parsed number, so "2.3.0" sets the second object's state to 3 and then to 0.
        if (time != null)
        {
            if (time == "p")
            {
                stateInt = currentState;
            }
            else
            {
                stateInt = int.Parse(time);
            }
            StartCoroutine(setAnimState(anim, stateInt));
        }
    }


    public void stopAnimation(int objNumber)
    {
        int p = objSelector(objNumber);
        Animator anim = objects[p].GetComponent<Animator>();
        anim.SetInteger("state", 0);
    }

    public void stopAllSounds()
    {
        // Stops every AudioSource found in the loaded scenes, not only the ones this component
        // added.
        AudioSource[] audios = FindObjectsOfType(typeof(AudioSource)) as AudioSource[];
        foreach (AudioSource audio in audios)
        {
            audio.Stop();
        }
    }


    public void stopSound(int soundNumber)
    {
        switch (soundNumber)
        {
            case 1:
                this.audio0.Stop();
                break;
            case 2:
                this.audio1.Stop();
                break;
            case 3:
                this.audio2.Stop();
                break;
            case 4:
                this.audio3.Stop();
                break;
            case 5:
                this.audio4.Stop();
                break;
            default:
                break;
        }
    }

    public void toggleObject(int objNumber)
    {
        int p = objSelector(objNumber);
        if (this.objects[p].activeSelf) objects[p].SetActive(false);
        else objects[p].SetActive(true);
    }

    /// <summary>
    /// Unity calls this when the mouse is pressed over this object's collider; it only logs.
    /// </summary>
    private void OnMouseDown()
    {
        Debug.Log("on mouse down event");
    }

    IEnumerator asyncLoad(string sceneName)
    {
        // The indicator is shown while loading and hidden after the operation completes, if it
        // still exists.
        if (loadingIndicator != null)
        {
            loadingIndicator.SetActive(true);
        }
        AsyncOperation async = SceneManager.LoadSceneAsync(sceneName);
        yield return async;

        if (loadingIndicator != null)
        {
            loadingIndicator.SetActive(false);
        }
    }

    IEnumerator PlayVideoCoroutine(string videoPath)
    {
        // CancelOnInput lets a touch end the movie; Full shows the player controls instead.
        if (exitVideoOnTouch)
        {
            Handheld.PlayFullScreenMovie(videoPath, Color.black, FullScreenMovieControlMode.CancelOnInput);
        }
        else
        {
            Handheld.PlayFullScreenMovie(videoPath, Color.black, FullScreenMovieControlMode.Full);
        }
        // After the movie call returns, waits for the end of the frame and one more second before
        // going back to portrait.
        yield return new WaitForEndOfFrame();
        yield return new WaitForSeconds(1);
        Screen.orientation = ScreenOrientation.Portrait;
    }

    private int objSelector(int i)
    {
        // Number 0 is logged as an error and mapped to this GameObject's index, the slot that
        // Start appended.
        if (i == 0)
        {
            Debug.LogError("fallo interno");
            return objectsCounter;
        }
        else
        {
            return i - 1;
        }
    }

    /// <summary>
    /// Records each GameObject returned by FindObjectsOfType, which skips inactive objects, so
    /// those are left out of the snapshot.
    /// </summary>
    public void scenePhoto()
    {
        var objs = FindObjectsOfType(typeof(GameObject));
        foreach (GameObject obj in objs)
        {
            current_obj_trans_value[obj] = obj.transform.position;
            current_obj_rotation_value[obj] = obj.transform.rotation;
            current_obj_scale_value[obj] = obj.transform.localScale;
            current_obj_active_value[obj] = obj.activeSelf;
        }
    }


    private IEnumerator setAnimState(Animator anim, int state)
    {
        // Waits 0.2 s after startAnimation's first state write before writing the follow-up state.
        yield return new WaitForSeconds(0.2f);
        anim.SetInteger("state", state);
    }

    /// <summary>
    /// Sets the state after a caller-given number of seconds instead of the fixed 0.2 s.
    /// </summary>
    private IEnumerator PlayTimedAnimation(Animator anim, int state, float tiempo)
    {
        yield return new WaitForSeconds(tiempo);
        anim.SetInteger("state", state);
    }
}
