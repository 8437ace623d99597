/*
 * Loads a named scene in the background after a two-second wait and holds its activation until at
 * least minimunTime seconds have passed since Start.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class asyncLoader : MonoBehaviour
{
    public string sceneName;
    private float elapsedTime=0;
    public float minimunTime=5;

    // Start is called before the first frame update
    void Start()
    {
        elapsedTime = 0;
        StartCoroutine("AsynchronousLoad", this.sceneName);
    }

    void Update()
    {
        elapsedTime+=Time.deltaTime;
    }

    IEnumerator AsynchronousLoad(string scene)
    {
        yield return new WaitForSeconds(2);
        yield return null;


        AsyncOperation ao = SceneManager.LoadSceneAsync(scene);
        ao.allowSceneActivation = false;

        while (!ao.isDone)
        {
            // Unity reports progress 0.9 once loading is done but activation is held; for example,
            // with minimunTime 5 and 3.4 s elapsed, it waits 1.6 s more.
            if (ao.progress == 0.9f)
            {
                float delay = minimunTime - elapsedTime;
                if (delay > 0f)
                {
                    yield return new WaitForSeconds(delay);
                }
                ao.allowSceneActivation = true;
            }

            yield return null;

        }
        ao.allowSceneActivation = true;
    }
}
