/*
 * Keyboard-driven debug controller that swaps between a plain camera and a Vuforia AR camera
 * instantiated from prefabs, and manages the ObjectTracker's datasets. Start creates the main
 * camera and registers OnVuforiaStarted, which loads datasetToLoad once Vuforia reports it has
 * started. The swap coroutines destroy the current camera, then wait frame by frame until it is
 * really gone before instantiating the other one. MainCamera and ARCamera hold the current
 * instances so later swaps can destroy them.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Vuforia;

public class Debugger : MonoBehaviour {
	public string datasetToLoad;
	public GameObject MainCameraPrefab;
	public GameObject ARCameraPrefab;

	private GameObject MainCamera;
	private GameObject ARCamera;
	private bool arMode = false;
	// Update is called once per frame
	void Update () {

		if(Input.GetKeyDown(KeyCode.A)){
			Debug.Log ("Tecla A: inicia Vuforia");
			StartVuforia ();
		}

		if(Input.GetKeyDown(KeyCode.S)){
			Debug.Log ("Tecla S: detiene Vuforia");
			StopVuforia ();
		}

		if(Input.GetKeyDown(KeyCode.I)){
			Debug.Log ("Tecla I: INSTANCIA CAMARA VUFORIA");
			NewCameraInstance();
		}
			
		if(Input.GetKeyDown(KeyCode.Z)){
			Debug.Log ("Tecla Z: CAMBIA LA CAMARA DE MAIN A A");
			// StartCoroutine by string needs the exact method name; renaming Swap2AR breaks this
			// call silently.
			StartCoroutine ("Swap2AR");
		}
			
		if(Input.GetKeyDown(KeyCode.X)){
			Debug.Log ("Tecla X: CAMBIA LA CAMARA DE AR A MAIN");
			StartCoroutine ("Swap2Main");		
		}
			
		if(Input.GetKeyDown(KeyCode.B)){
			Debug.Log ("Tecla A: descativa previo y activar");
		}

		if(Input.GetKeyDown(KeyCode.R)){
			Debug.Log ("Tecla R: RESTART");
		}

		if(Input.GetKeyDown(KeyCode.V)){
			Debug.Log ("Tecla V: DETIENE VUFORIA");
		}
	}

	void Start(){
		NewMainCameraInstance ();
		// From here on, Vuforia finishing its start loads datasetToLoad through ActivateTarget,
		// including starts caused by key A or Swap2AR.
		Vuforia.VuforiaARController.Instance.RegisterVuforiaStartedCallback (OnVuforiaStarted);
	}

	IEnumerator Swap2AR(){
		// Destroing the main camera, and any AR camera, before given frame load
		Destroy (MainCamera);
		// Destroy only removes objects at the end of the frame, which is why the loop below polls.
		Destroy (ARCamera);

		//Loading the Vuforia dataset
		StartVuforia();

		// Waits one frame at a time while any Camera at all exists in the scene, not only the
		// destroyed ones.
		while (true) {
			Camera cam = GameObject.FindObjectOfType<Camera> ();
			if (cam != null) {
				Debug.Log ("Aun encuentra la camara MAIN a " + Time.time);
				yield return null;
			} else {
				break;
			}
		}

		//Instancing A CAM withCAm Vuforia enable
		NewCameraInstance();
		Debug.Log ("OK: camara cambiada a AR");
	}

	IEnumerator Swap2Main(){
		// Destroing the AR camera before given frame load
		if (ARCamera != null) {
			// Disabling takes effect at once, while the Destroy below waits for the end of the
			// frame.
			ARCamera.GetComponent<Vuforia.VuforiaBehaviour>().enabled=false;
			ARCamera.GetComponent<DefaultInitializationErrorHandler>().enabled=false;
			ARCamera.GetComponent<Vuforia.VideoBackgroundBehaviour>().enabled=false;
			Destroy(ARCamera);
		}
		// Stops the tracker and destroys its active datasets, so the next ActivateTarget must load
		// them again.
		DeactivateDatasets ();

		while (true) {
			// Polls each frame until no VuforiaBehaviour remains in the scene, then creates the
			// main camera.
			Vuforia.VuforiaBehaviour vb = GameObject.FindObjectOfType<Vuforia.VuforiaBehaviour> ();
			if (vb != null) {
				Debug.Log ("Aun encuentra la camara AR a" + Time.time );
				yield return null;
			} else {
				break;
			}
		}
		Debug.Log ("break");
		//Instancing MAIN camera with CAm Vuforia disable
		NewMainCameraInstance ();
		Debug.Log ("OK: camara cambiada a Main");
	}

	void OnVuforiaStarted(){
		Debug.Log ("#1 Carga el dataset automaticamente por evento");
		ActivateTarget (datasetToLoad);
	}

	/// <summary>
	/// Deactivates every active dataset, then activates each dataset whose Path contains the given
	/// text. This is a substring match: "Dice" matches paths holding "Dice" and "DiceBoard", and an
	/// empty string matches all.
	/// </summary>
	public void SwitchTargetByName(string activateThisDataset){	
		ObjectTracker objtracker = TrackerManager.Instance.GetTracker<Vuforia.ObjectTracker> ();

		if (objtracker == null) {
			Debug.Log ("OBJECT TRACKER NO DETECTADO, ABORTADO");
			return;
		}
		IEnumerable<DataSet> alldatasets = objtracker.GetDataSets ();
		IEnumerable<Vuforia.DataSet> activeDataSets = objtracker.GetActiveDataSets ();
		// The loop deactivates from this separate list rather than enumerating the tracker's own
		// collection.
		List<Vuforia.DataSet> activeDataSetsRef = activeDataSets.ToList ();

		foreach (DataSet ds in activeDataSetsRef) {
			objtracker.DeactivateDataSet (ds);
		}		

		// The tracker stays stopped while datasets are activated and is restarted at the end.
		objtracker.Stop ();

		foreach (DataSet ds in alldatasets) {
			if (ds.Path.Contains (activateThisDataset)) {
				objtracker.ActivateDataSet (ds);
			}
		}

		objtracker.Start ();
	}

	/// <summary>
	/// Adds a dataset without deactivating others, so repeated calls leave several active. If
	/// DataSet.Exists fails, the created dataset stays empty and unactivated, yet the tracker
	/// restarts with whatever was active before.
	/// </summary>
	public void ActivateTarget(string loadThisDataset){
		
	
		ObjectTracker objtracker = TrackerManager.Instance.GetTracker<Vuforia.ObjectTracker> ();
		
		if (objtracker == null) {
			Debug.Log ("OBJECT TRACKER NO DETECTADO, ABORTADO");
			return;
		}

		//stop the tracker before do the process
		objtracker.Stop ();

		//create an empty DataSet
		DataSet unloadedDataSet = objtracker.CreateDataSet();
		if(DataSet.Exists(loadThisDataset))
		{
			unloadedDataSet.Load(loadThisDataset);	
			//activate the dataset
			objtracker.ActivateDataSet(unloadedDataSet);
		}

		objtracker.Start ();
	}

	private void TurnOff(){		
		ObjectTracker objtracker = TrackerManager.Instance.GetTracker<Vuforia.ObjectTracker> ();

		if (objtracker == null) {
			Debug.Log ("OBJECT TRACKER NO DETECTADO, ABORTADO");
			return;
		}

		objtracker.Stop ();
	}


	private void NewMainCameraInstance(){		
		// Spawned at the prefab's own position and rotation, and kept in MainCamera so Swap2AR can
		// destroy it.
		MainCamera = Instantiate(MainCameraPrefab,MainCameraPrefab.transform.position,MainCameraPrefab.transform.rotation);
		Debug.Log ("OK: Camara MAin instanciada");
	}
		
	private void NewCameraInstance(){		
		ARCamera = Instantiate(ARCameraPrefab,ARCameraPrefab.transform.position,ARCameraPrefab.transform.rotation);
		// Enabled on each new instance whatever their state in the prefab; Swap2Main disables
		// these same components before destroying.
		ARCamera.GetComponent<Vuforia.VuforiaBehaviour>().enabled=true;
		ARCamera.GetComponent<DefaultInitializationErrorHandler>().enabled=true;
		Debug.Log ("OK: Camara AR instanciada");
	}



	public void StopVuforia(){
		TurnOff ();
		Debug.Log ("OK: Vuforia Stopped");
	}

	public void StartVuforia(){	
		// Only initializes Vuforia; the dataset is loaded by OnVuforiaStarted, not here.
		Vuforia.VuforiaRuntime.Instance.InitVuforia();	
		Debug.Log ("OK: Vuforia Started");
	}
		
	/// <summary>
	/// Unlike SwitchTargetByName, this destroys the deactivated datasets as well as deactivating
	/// them.
	/// </summary>
	private void DeactivateDatasets(){
		ObjectTracker objtracker = TrackerManager.Instance.GetTracker<Vuforia.ObjectTracker> ();
		if (objtracker == null) {
			Debug.Log ("OBJECT TRACKER NO DETECTADO, ABORTADO");
			return;
		}
		objtracker.Stop ();
		IEnumerable<DataSet> alldatasets = objtracker.GetDataSets ();
		IEnumerable<Vuforia.DataSet> activeDataSets = objtracker.GetActiveDataSets ();
		List<Vuforia.DataSet> activeDataSetsRef = activeDataSets.ToList ();
		
		foreach (DataSet ds in activeDataSetsRef) {
			objtracker.DeactivateDataSet (ds);
			objtracker.DestroyDataSet (ds, false);
		}		

		objtracker.Stop ();
}	
		
}
