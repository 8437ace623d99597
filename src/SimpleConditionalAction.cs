using UnityEngine;
using System;

/// <summary>
/// Simple Conditional Action, you can set some conditional objects taht belong the current object
/// and conditionate the action based in some conditional objects activated or deactivated.<para></para>
/// The action can be aplied to current object or anobject wich you can define.
/// </summary>
public class SimpleConditionalAction : MonoBehaviour {


    //conditional objects
    public GameObject[] conditionObjects;

    //kind of condition
    public KindOfEvents condition;
    public enum KindOfEvents { Activated, Deactivated };

    //options conditional objects possibilities: AND, OR
    public Options booleanOption;
    public enum Options { AND, OR };


    //actions for all conditionals objects
    public Actions action;
    public enum Actions { Activate, Deactivate, Destroy};

    //finally target object to apply the action
    public GameObject TargetObject;

    //need an audio source to play a sound
    private AudioSource audio1;

    private bool flag;

    private bool runned;


    /// <summary>
    /// Re-enabling lets the action fire again.
    /// </summary>
    void OnEnable()
    {
        runned = false;
    }

    /// <summary>
    /// Update this instance.
    /// </summary>
    void Update () {

        //start the flag
        flag = false;

        //OPTION AND
        if (booleanOption == Options.AND)
        {
            //check all conditional objects in the array and analizes if the kind of condition is satisfied (Activated or Deactivated)
            foreach (GameObject objeto in conditionObjects)
            {
                //check the kind of condition
                switch (condition)
                {
                    //if condition is Activate, check if the objects is not activated, if this fail we stop the action
                    case (KindOfEvents.Activated):
                        //if some objet fails to the condition
                        if (!objeto.activeSelf)
                        {
                            // With AND, flag marks a failure: one object not in the wanted state
                            // blocks the action. An empty array leaves flag false, so the action
                            // runs.
                            flag = true;
                        }
                        break;

                    //if contidion is Deactivated, check if the objects is activated, if this fail we stop the action
                    case (KindOfEvents.Deactivated):
                        //if some objet fails to the condition
                        if (objeto.activeSelf)
                        {
                            flag = true;
                        }
                        break;
                }   
            }

            //if all objetcs pass the condition
            if (!flag)
            {
                // runned makes the action fire once when the condition becomes true. It can fire
                // again only after the condition has been false for at least one frame.
                if (!runned)
                {
                    runAction();
                }
                
            }
            //if at least one objet fails to the condition
            else
            {
                runned = false;
            }
        }
        //OPTION OR
        else
        {         
            //check all conditional objects in the array and analizes if the kind of condition is satisfied (Activated or Deactivated)
            foreach (GameObject objeto in conditionObjects)
            {
                //check the kind of condition
                switch (condition)
                {
                    //if condition is Activate, check if is activated
                    case (KindOfEvents.Activated):
                        //if some objet fails to the condition
                        if (objeto.activeSelf)
                        {
                            // With OR, flag marks a success: one object in the wanted state is
                            // enough. An empty array never sets flag, so the action never runs.
                            flag = true;
                        }
                        break;

                    //if contidion is Deactivated, check if the objects is not activated
                    case (KindOfEvents.Deactivated):
                        //if some objet fails to the condition
                        if (!objeto.activeSelf)
                        {
                            flag = true;
                        }
                        break;
                }   
            }

            

            //if all objetcs pass the condition
            if (flag)
            {
                if(!runned)
                {
                    runAction();
                }
                
            }
            //if at least one objet fails to the condition
            else
            {
                runned = false;
            }
                

                

        }
    }

    //depending on Activation mode, we select the object to apply the action
    void runAction()
    {
        runned = true;

        //define the target
        GameObject target;
        // With no TargetObject set, the action applies to this object.
        if (TargetObject == null)
        {
            target = gameObject;
        }
        else
        {
            target = TargetObject;
        }


        //define the type of action
        switch (action)
        {
            

            //Activate/deactivate the object
            case (Actions.Activate):
                target.SetActive(true);
                break;
            case (Actions.Deactivate):
                target.SetActive(false);
                break;
            case (Actions.Destroy):
                Destroy(target);
                break;
            
        }
    }
}
