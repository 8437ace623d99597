/*
 * Runs a table of delayed actions each time the component is enabled. OnEnable sorts the entries
 * by delay and then starts one coroutine per entry. Each coroutine waits its own delay, picks this
 * object or the entry's target, and applies the entry's action. The parameter column is read as an
 * integer for score, lives, move and animation actions, and as a scene name for LoadScene.
 * Disabling and re-enabling the object runs every entry again from the start.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using Sirenix.OdinInspector;

public class TimedActions : MonoBehaviour {

    /// <summary>
    /// Unity stores enum fields by their integer value, so inserting or reordering members changes
    /// the action that already configured entries point to.
    /// </summary>
    public enum Action { Activate, Deactivate, Destroy, IncreaseScore, DecreaseScore, IncreaseLives, DecreaseLives, WinGame, LoseGame, StartGame, GameOver, LoadScene, ReloadScene, StartMove, StopMove, Reset, StartAnimation, StopAnimation }
    //---------------------------------------------------------------------------------------

    /// <summary>
    /// single actions entry for the list table
    /// </summary>
    [System.Serializable]
    public class Entry
    {

        [TableColumnWidth(150)]
        public GameObject target;

        /// <summary>
        /// When Self is true, the action applies to this component's own object and target is
        /// ignored.
        /// </summary>
        [TableColumnWidth(30)]

        public bool Self;

        [TableColumnWidth(120)]
        public Action action;

        [TableColumnWidth(70)]
        public string parameter;

        /// <summary>
        /// Seconds to wait, measured from enable; delays of other entries are not added to it.
        /// </summary>
        [TableColumnWidth(60)]
        public float delay;
    }


    //properties
    [TableList]
    public Entry[] entries;


    #region sort funcitons

    /// <summary>
    /// This inspector button runs the same in-place sort that OnEnable performs.
    /// </summary>
    [Button(ButtonSizes.Small), GUIColor(0, 2, 0)]
    void OrderByDelay()
    {
        Sort();
    }

    void Sort()
    {
        // Bubble sort that goes back to index 0 after every swap. For example, delays 3,1,2 become
        // 1,3,2, then 1,2,3, and a final pass with no swap ends the loop. Only a strictly greater
        // delay causes a swap, so entries with equal delays keep their order. Arrays of zero or
        // one entry skip the loop.
        bool changes = true;

        while (entries.Length > 1 && changes)
        {
            changes = false;
            for (int i = 0; i < entries.Length - 1; i++)
            {
                //saving values in a temporal variable
                Entry entryTemporal = entries[i];
                float delayTemporal = entryTemporal.delay;
                Entry entrySiguiente = entries[i + 1];
                float delaySiguiente = entrySiguiente.delay;

                //compare the delays
                if (delayTemporal > delaySiguiente)
                {
                    //swap the rows
                    entries[i] = entrySiguiente;
                    entries[i + 1] = entryTemporal;
                    changes = true;
                    // Leaving the for loop here makes the while loop rescan from the beginning.
                    break;
                }
            }

        }
    }
    #endregion

    #region checks and errors
    /// <summary>
    /// check for errors
    /// </summary>
    /// <returns>false if there is an error</returns>
    public bool CheckErrors()
    {
        //an entry with no object to act on
        foreach (Entry entry in entries)
        {
            // Returns false at the first entry that has neither Self set nor a target. An empty
            // array returns true.
            if (!entry.Self && entry.target == null)
            {
                return false;
            }
        }

        return true; //    is ok
    }
    #endregion


    #region unity methods

    /// <summary>
    /// Enables the entries in a async
    /// </summary>
    void OnEnable()
    {

        // Sorting rewrites the order of the serialized entries array itself.
        Sort();

        //run the entries
        foreach (Entry entry in entries)
        {
            // The coroutines run side by side, so the delays decide when each action fires.
            StartCoroutine(RunAction(entry));
        }
    }

    /// <summary>
    /// Awake this instance.
    /// </summary>
    void Awake()
    {
        
    }
    #endregion

    /// <summary>
    /// Runs the action passed through the columns
    /// </summary>
    /// <returns>The action.</returns>
    /// <param name="entry">Entry.</param>
    IEnumerator RunAction(Entry entry)
    {
        yield return new WaitForSeconds(entry.delay);

        GameObject finalObject;

        //if we have selected the object
        if (entry.Self)
        {
            finalObject = gameObject;
        }
        else
        {
            finalObject = entry.target;
        }

        // Unity's null check also catches a target that has been destroyed. Such an entry is
        // logged and skipped, and the other entries still run.
        if (finalObject == null)
        {
            Debug.Log ("############ Solrovia SDK managed error: null reference in TimedActions.cs");
            yield break;
        }

        //check the action
        switch (entry.action)
        {
            
            case (Action.Activate):
                // Deactivating or destroying this object stops its coroutines, so any entries
                // still waiting never fire.
                finalObject.SetActive(true);
                break;
            case (Action.Deactivate):
                finalObject.SetActive(false);
                break;
            
            case (Action.Destroy):
                Destroy(finalObject);
                break;

            //GameManager
            case(Action.StartGame):
                // GameManager actions need a GameManager component on the chosen object itself.
                GameManager gm = finalObject.GetComponent<GameManager>();
                gm.startGame();
                break;

            case (Action.IncreaseScore):
                gm = finalObject.GetComponent<GameManager>();
                // The parameter must be integer text such as "5". int.Parse throws on empty or
                // non-numeric text, which ends this coroutine.
                gm.IncreaseScore(int.Parse(entry.parameter));
                break;

            case (Action.DecreaseScore):
                gm = finalObject.GetComponent<GameManager>();
                gm.DecreaseScore(int.Parse(entry.parameter));
                break;

            case (Action.IncreaseLives):
                gm = finalObject.GetComponent<GameManager>();
                gm.IncreaseLives(int.Parse(entry.parameter));
                break;

            case (Action.DecreaseLives):
                gm = finalObject.GetComponent<GameManager>();
                gm.DecreaseLives(int.Parse(entry.parameter));
                break;

            case (Action.WinGame):
                gm = finalObject.GetComponent<GameManager>();
                gm.Win();
                break;

            case (Action.LoseGame):
                gm = finalObject.GetComponent<GameManager>();
                gm.Lose();
                break;

            case (Action.GameOver):
                gm = finalObject.GetComponent<GameManager>();
                gm.GameOver();
                break;

            //SceneManager
            case (Action.LoadScene):
                // The parameter holds the scene name or path.
                SceneManager.LoadScene(entry.parameter);
                break;

            case (Action.ReloadScene):
                // Reloads the first loaded scene by its path. With a single scene loaded, that is
                // the current scene.
                SceneManager.LoadScene(SceneManager.GetSceneAt(0).path);
                break;

            //movement
            case (Action.StartMove):

                MoveTo move = finalObject.GetComponent<MoveTo>();//get the move component
                move.StartMove(int.Parse(entry.parameter));
                break;

            case (Action.StopMove):

                move = finalObject.GetComponent<MoveTo>();//get the move component
                move.StopMove(int.Parse(entry.parameter));
                break;


            //animation start (play the animation setting anim parameter "state")
            case (Action.StartAnimation):
                Animator anim = finalObject.GetComponent<Animator>();//get the animator
                // Writes the parameter into the Animator's integer "state". StopAnimation sets it
                // back to 0.
                anim.SetInteger("state", int.Parse(entry.parameter));
                break;

            //animation stop
            case (Action.StopAnimation):
                anim = finalObject.GetComponent<Animator>();//get the animator
                anim.SetInteger("state", 0);
                break;

            //Reset
            case (Action.Reset):
                Reseter reseter = finalObject.GetComponent<Reseter>();//get the reseter
                reseter.reset();
                break;
        }
    }

    

}
