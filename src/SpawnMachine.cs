using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Sirenix.OdinInspector;

/// <summary>
/// Creates new objects at time intervals
/// </summary>
public class SpawnMachine : MonoBehaviour
{

    //prefab to be spawned
    public GameObject prefabToSpawn;

    //frequency between objects spawn
    public float Frequency;

    //delay initial
    public float InitialDelay;


    //properties about random spawning
    [Tooltip("Set randomize=true to get random values between minimum Frequency and maximum Frequency. If randomize=false, both frecuencies must be equals")]
    [FoldoutGroup("Randomize")] public bool randomize;
    [FoldoutGroup("Randomize")] public float minimumFrequency;
    [FoldoutGroup("Randomize")] public float maximumFrequency;


    //properties about limiting the number of objects
    [FoldoutGroup("Quantity")]  public bool LimitedByQuantity;
    [FoldoutGroup("Quantity")]  public int quantityLimit;


    //properties about incremental spawning
    [FoldoutGroup("Incremental")]
    public bool incrementalSpawn;

    [FoldoutGroup("Incremental")]
    [Range(0,1)]
    public float incrementFactor;


    //private class properties
    private float initialMinimumFrequency;
    private float initialMaximumFrequency;
    private int quantity;

    void OnEnable()
    {
        quantity = 0;

        //some console verifications
        if (randomize && minimumFrequency == maximumFrequency)
        {
            // This is only a log. Play continues, and with equal bounds every delay equals that
            // value.
            Debug.LogError("##Brasalor managed error. Script Spawmachine.cs: minimum and maximum Frequency can't be equals if randomize is enabled");
        }

        if (incrementalSpawn)
        {
            if (incrementFactor == 0)
            {
                Debug.LogError("##Brasalor managed error. Script Spawmachine.cs: increment factor can't be 0 if incremental spawn is enabled");
            }

        }
        else
        {
            if (incrementFactor != 0)
            {
                Debug.LogError("##Brasalor managed error. Script Spawmachine.cs: increment factor can't be set if incremental spawn is disabled");
            }
        }


        // The starting values are saved so that each decrement is a fixed fraction of the original
        // value, not of the current one.
        initialMinimumFrequency = minimumFrequency;
        initialMaximumFrequency = maximumFrequency;


        StartCoroutine(Spawn());
    }

    void OnDisable()
    {
        //back to the configured frequencies for the next enable
        minimumFrequency = initialMinimumFrequency;
        maximumFrequency = initialMaximumFrequency;
    }



    /// <summary>
    /// Spawn a new Objet and then wait the frequency established
    /// </summary>
    /// <returns></returns>
    IEnumerator Spawn()
    {
        //wait the inital delay
        yield return new WaitForSeconds(InitialDelay);

        //loop creating objects
        while (true)
        {

            //object creation
            GameObject spawned = Instantiate(prefabToSpawn, transform.position, transform.rotation);
            

            //if we want to generate a random time
            float delayFloat;

            if (randomize)
            {
                // Scaling by 100 and dividing back keeps the random float in the same range. For
                // example, 1.5 to 3 gives 150 to 300, then 1.5 to 3 seconds.
                float delay = Random.Range(minimumFrequency * 100, maximumFrequency * 100);

                //to get decimals
                delayFloat = delay / 100;
            }
            //if not, we keep the fixed frecuency
            else
            {
                // Frequency is used only when randomize is off, and the incremental decrease never
                // changes it, so incremental spawning affects only randomized delays.
                delayFloat = Frequency;
            }

            //establish the delay
            yield return new WaitForSeconds(delayFloat);


            //limit the number of objects
            if (LimitedByQuantity)
            {
                // The count goes up after the wait, so the last spawn is still followed by one
                // full delay before the coroutine ends. Exactly quantityLimit objects are created,
                // and at least one even when the limit is 0.
                quantity++;

                if(quantity>= quantityLimit)
                {
                    yield break;
                }
            }


            //Decrease the frequency
            if(incrementalSpawn && incrementFactor != 0)
            {
                // Each spawn lowers the bounds linearly, down to 0.1 s. For example, a start of 2
                // with factor 0.25 gives 1.5, then 1, then 0.5, then 0.1.
                minimumFrequency = minimumFrequency - initialMinimumFrequency * incrementFactor;
                if (minimumFrequency < 0.1)
                {
                    minimumFrequency = 0.1f;
                }

                maximumFrequency = maximumFrequency - initialMaximumFrequency * incrementFactor;
                if(maximumFrequency< 0.1)
                {
                    maximumFrequency = 0.1f;
                }
            }

            
        }
    }
}
