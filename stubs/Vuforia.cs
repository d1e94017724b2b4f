// Stand-in for the Vuforia AR camera SDK: trackables whose status the host sets, the handlers that
// hear it, and the object tracker that the full-screen video stops and starts. No camera, no image
// recognition.
using System.Collections.Generic;
using UnityEngine;

namespace Vuforia
{
    public interface ITrackableEventHandler
    {
        void OnTrackableStateChanged(TrackableBehaviour.Status previousStatus, TrackableBehaviour.Status newStatus);
    }

    public class TrackableBehaviour : MonoBehaviour
    {
        public enum Status { NOT_FOUND, DETECTED, TRACKED, EXTENDED_TRACKED }

        readonly List<ITrackableEventHandler> handlers = new List<ITrackableEventHandler>();
        public string TrackableName;
        public Status CurrentStatus { get; private set; }

        public void RegisterTrackableEventHandler(ITrackableEventHandler handler) { handlers.Add(handler); }

        /// <summary>
        /// The camera sees or loses the target; nothing is heard while the object tracker is stopped.
        /// </summary>
        public void SetStatus(Status status)
        {
            if (!TrackerManager.Instance.GetTracker<ObjectTracker>().IsActive) return;
            Status previous = CurrentStatus;
            CurrentStatus = status;
            handlers.ForEach(h => h.OnTrackableStateChanged(previous, status));
        }
    }

    public abstract class WordAbstractBehaviour : MonoBehaviour { }
    public class WireframeBehaviour : MonoBehaviour { }

    /// <summary>
    /// The AR camera: it starts the object tracker.
    /// </summary>
    public class VuforiaBehaviour : MonoBehaviour
    {
        void Awake() { TrackerManager.Instance.GetTracker<ObjectTracker>().Start(); }
    }

    public class Tracker
    {
        public bool IsActive { get; private set; }
        public bool Start() { IsActive = true; return true; }
        public void Stop() { IsActive = false; }
    }

    public class ObjectTracker : Tracker { }

    public class TrackerManager
    {
        public static TrackerManager Instance { get; } = new TrackerManager();
        readonly Tracker objectTracker = new ObjectTracker();
        public T GetTracker<T>() where T : Tracker { return objectTracker as T; }
    }
}
