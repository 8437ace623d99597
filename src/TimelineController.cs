using UnityEngine;
using UnityEngine.Playables;

public class TimelineController : MonoBehaviour {

    public PlayableDirector playableDirector;

    public float TimeToJump;

    public bool disableAfterAction;

    //possible actions to do on enable
    public enum Actions {restart, play, stop, resume, none, jump};
    public Actions actionOnEnable = Actions.none;


    //on enable check action to do
    void OnEnable()
    {
        // Pause and none have no case, so they do nothing on enable.
        switch (actionOnEnable)
        {
            case (Actions.play):
                Play();
                break;

            case (Actions.stop):
                Stop();
                break;

            case (Actions.resume):
                Resume();
                break;

            case (Actions.restart):
                Restart();
                break;

            case (Actions.jump):
                Jump(TimeToJump);
                break;
        }

        // Disabling happens after the action, so the next enable fires the action again.
        if (disableAfterAction){
            gameObject.SetActive(false);
        }
    }


    //Play the timeline
    public void Play()
    {
        playableDirector.Play();
    }

    //jump to a specific point in time
    public void Jump(float seconds)
    {
        // Setting time only moves the playhead and does not start playback; a stopped director
        // stays stopped.
        playableDirector.time = seconds;
    }

    //pause the timeline
    public void Pause()
    {
        playableDirector.Pause();
    }

    
    //resume the timeline
    public void Resume()
    {
        playableDirector.Resume();
    }
    

    //restart the timeline (start again from beginning)
    public void Restart()
    {
        // Stopping first resets to the start, so Play runs from the beginning and not from a pause
        // point.
        playableDirector.Stop();
        playableDirector.Play();
    }

    //Stop the timeline
    public void Stop()
    {
        playableDirector.Stop();
    }



}
