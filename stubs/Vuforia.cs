// Stand-in for Vuforia: its start, the object tracker and the datasets of the AR camera. A
// dataset exists where its device database <name>.xml lies in StreamingAssets/Vuforia.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace Vuforia
{
    public class VuforiaARController
    {
        internal readonly List<Action> started = new List<Action>();

        public static VuforiaARController Instance { get; internal set; } = new VuforiaARController();

        public void RegisterVuforiaStartedCallback(Action callback) { started.Add(callback); }
    }

    public class VuforiaRuntime
    {
        public static VuforiaRuntime Instance { get; } = new VuforiaRuntime();

        // Starts Vuforia once: makes the tracker, then calls the started callbacks.
        public void InitVuforia()
        {
            if (TrackerManager.Instance.tracker != null)
                return;
            TrackerManager.Instance.tracker = new ObjectTracker();
            foreach (Action callback in VuforiaARController.Instance.started.ToArray())
                callback();
        }
    }

    public class TrackerManager
    {
        internal ObjectTracker tracker;

        public static TrackerManager Instance { get; internal set; } = new TrackerManager();

        public T GetTracker<T>() where T : class { return tracker as T; }
    }

    public class ObjectTracker
    {
        readonly List<DataSet> dataSets = new List<DataSet>();
        readonly List<DataSet> active = new List<DataSet>();

        public bool IsActive { get; private set; }

        /// <summary>
        /// Always succeeds here; Vuforia's Start returns false when the tracker fails to start.
        /// </summary>
        public bool Start() { return IsActive = true; }

        public void Stop() { IsActive = false; }

        public DataSet CreateDataSet()
        {
            var dataSet = new DataSet();
            dataSets.Add(dataSet);
            return dataSet;
        }

        public IEnumerable<DataSet> GetDataSets() { return dataSets; }

        public IEnumerable<DataSet> GetActiveDataSets() { return active; }

        public bool ActivateDataSet(DataSet dataSet)
        {
            if (!active.Contains(dataSet))
                active.Add(dataSet);
            return true;
        }

        public bool DeactivateDataSet(DataSet dataSet) { return active.Remove(dataSet); }

        /// <summary>
        /// destroyTrackables is ignored here; in Vuforia, true also destroys the dataset's
        /// trackable behaviours.
        /// </summary>
        public bool DestroyDataSet(DataSet dataSet, bool destroyTrackables)
        {
            active.Remove(dataSet);
            return dataSets.Remove(dataSet);
        }
    }

    public class DataSet
    {
        public string Path { get; private set; } = "";

        static string File(string name) { return System.IO.Path.Combine(Application.streamingAssetsPath, "Vuforia", name + ".xml"); }

        public static bool Exists(string name) { return System.IO.File.Exists(File(name)); }

        public bool Load(string name)
        {
            if (!Exists(name))
                return false;
            Path = File(name);
            return true;
        }
    }

    public class VuforiaBehaviour : Behaviour { }

    public class DefaultInitializationErrorHandler : Behaviour { }

    public class VideoBackgroundBehaviour : Behaviour { }
}
