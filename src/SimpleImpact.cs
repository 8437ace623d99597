using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Sirenix.OdinInspector;
using System;

public class SimpleImpact : MonoBehaviour {

    public GameObject TargetObject;
    public string TargetTag;

    //selecciona o destino de las acciones
    public ADs actionDestination = ADs.Target;
    public enum ADs { Source, Target, ThirdObject }

    [ValidateInput("ThirdObjectSet", "third object not set", InfoMessageType.Error)]
    public GameObject ThirdObject;


    //selecciona la accion a realizar por parte del Source
    public Actions action;
    public enum Actions { Activate, Deactivate, Destroy, IncreaseScore, DecreaseScore, IncreaseLives, DecreaseLives, Win, GameOver, Reset, StartMove, StopMove, StartAnimation, StopAnimation};

    public enum Mode { Activate = 0, Deactivate = 1, Destroy = 2, Animate = 3, MoveTo = 6, Reset = 12 };


    //delay antes de que se ejecute la accion, por si queremos que tenga lugar 2 segundos despues de la colision (por ejemplo)
    public float delay;



    //para poder incorporar un sonido al impacto
    [FoldoutGroup ("Sound (optional)")] 
    public bool PlaySound;

    [ShowIf("SoundActivated")]
    [ValidateInput("SoundSet", "to play a sound you need to drag here one audiosource object woth the audio clip", InfoMessageType.Error)]
    [FoldoutGroup("Sound (optional)")]
    public AudioSource audioSource;

    [InfoBox("use the 'Parameter' variable to set the Animation state, MoveTo number, Score value, etc", InfoMessageType.Info)]
    public string parameter = "0";


    private GameManager gm; //to store the reference to GameManager

    private int n;


    private bool SoundActivated()
    {
        return PlaySound;
    }

    private bool SoundSet (AudioSource audioSource)
    {
        if(audioSource == null)
        {
            return false; //show error
        }
        return true; //everything is fine!
    }

    private bool ThirdObjectSet(GameObject go)
    {
        if (actionDestination == ADs.ThirdObject && go == null)
        {
            return false; //show error
        }
        return true; //everything is fine
    }

    /// <summary>
    /// Either check can match: the exact TargetObject or any object whose tag equals TargetTag. An
    /// empty TargetTag turns the tag check off, but a null TargetTag throws on Length.
    /// </summary>
    private void DoActivateTrigger(GameObject other)
    {
        bool ok = false;

        //if the objective gameobject is set and is exactly the object we have collided with
        if (TargetObject != null && other == TargetObject)
        {
            ok = true;
        }
        
        if (TargetTag.Length > 0 && other.tag == TargetTag)
        {
            ok = true;
        }

        if (ok)
        {
            // Each matching contact starts its own coroutine, so repeated hits queue repeated
            // actions, each after its own delay.
            StartCoroutine(RunAction(other));
        }
    }

    void OnCollisionEnter(Collision collision)
    {
        DoActivateTrigger(collision.gameObject);
    }

    void OnTriggerEnter(Collider other)
    {
        DoActivateTrigger(other.gameObject);
    }

    //COROUTINE TO EXECUTE AN ACTION
    IEnumerator RunAction(GameObject to)
    {
        //some delay if the developer want
        yield return new WaitForSeconds(delay);

        //check the sound
        if (PlaySound)
        {
            // This needs audioSource assigned whenever PlaySound is on; the inspector validation
            // only shows an error and does not stop a null from being used here.
            audioSource.Play();
        }

        GameObject go = null;

        //selecting the destination

        //if has to be the Source
        switch (actionDestination)
        {
            case (ADs.Source):
                //the script is attached to gameObject so it is itself and could be the same as passing (this.gameObject)
                go = gameObject;
                break;
            case (ADs.Target):
                // Target means the object that collided with this one, not TargetObject.
                go = to; //go is the target parameter in the coroutine
                break;
            case (ADs.ThirdObject):
                go = ThirdObject; //go is a third gameObject set in the inspector
                break;
        }

        //selecting the actions
        switch (action)
        {
            //Activate/deactivate the objet
            case (Actions.Activate):
                go.SetActive(true);
                break;
            case (Actions.Deactivate):
                go.SetActive(false);
                break;
            //Destroy the object
            case (Actions.Destroy):
                Destroy(go);
                break;
            
            case(Actions.StartMove):
                MoveTo move = go.GetComponent<MoveTo>();//get the move component
                // parameter must parse as an integer; Convert.ToInt32 throws on text that is not a
                // number.
                move.StartMove(Convert.ToInt32(parameter));
                break;

            case (Actions.StopMove):
                move = go.GetComponent<MoveTo>();//get the move component
                move.StopMove(Convert.ToInt32(parameter));
                break;

            case (Actions.StartAnimation):
                Animator anim = go.GetComponent<Animator>();//get the animator
                int state = Convert.ToInt32(parameter);
                anim.SetInteger("state",state);
                break;

            case (Actions.StopAnimation):
                anim = go.GetComponent<Animator>();//get the animator
                anim.SetInteger("state", 0);
                break;

            case (Actions.Reset):
                Reseter reseter = go.GetComponent<Reseter>();//get the reseter
                reseter.reset();
                break;

            case (Actions.IncreaseScore):
                GetGameManager();
                gm.IncreaseScore(Convert.ToInt32(parameter));
                break;
            case (Actions.DecreaseScore):
                GetGameManager();
                gm.DecreaseScore(Convert.ToInt32(parameter));
                break;
            case (Actions.IncreaseLives):
                GetGameManager();
                gm.IncreaseLives(Convert.ToInt32(parameter));
                break;
            case (Actions.DecreaseLives):
                GetGameManager();
                gm.DecreaseLives(Convert.ToInt32(parameter));
                break;
            case (Actions.Win):
                GetGameManager();
                gm.Win();
                break;
            case (Actions.GameOver):
                GetGameManager();
                gm.GameOver();
                break;
        }
    }

    /// <summary>
    /// The GameManager is found once by scene search and then cached; if none is found, an error is
    /// logged and the following gm call throws.
    /// </summary>
    private void GetGameManager()
    {
        //if the reference is setted
        if (gm != null)
        {
            //do nothing
            return;
        }

        //if the reference for gm is empty
        if (gm == null)
        {
            //find gm in the whole scene
            gm = FindObjectOfType<GameManager>();
            //if gm is not in the scene
            if (gm == null)
            {
                Debug.LogError("Solrovia managed error code 1001: GameManager object not found");
            }
        }
    }


}
