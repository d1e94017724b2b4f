/*
 * Reacts to Vuforia tracking changes on the target it is attached to. Start registers it with the
 * TrackableBehaviour on the same object. Each status change then counts DETECTED or TRACKED as
 * found and any other status as lost. When found, it enables child renderers, colliders and
 * wireframes and passes the target's name to the video player. When lost, it disables them and
 * tells the player the target is gone.
 */
using UnityEngine;

namespace Vuforia
{
    public class WireframeTrackableEventHandler : MonoBehaviour, ITrackableEventHandler
    {
        private TrackableBehaviour mTrackableBehaviour;

        void Start()
        {
            mTrackableBehaviour = GetComponent<TrackableBehaviour>();
            // Without a TrackableBehaviour nothing registers, so no state changes ever reach this
            // handler.
            if (mTrackableBehaviour)
            {
                mTrackableBehaviour.RegisterTrackableEventHandler(this);
            }
        }

        public void OnTrackableStateChanged(
                                        TrackableBehaviour.Status previousStatus,
                                        TrackableBehaviour.Status newStatus)
        {
            // Every status other than these two, including a status that repeats the previous one,
            // takes the lost path.
            if (newStatus == TrackableBehaviour.Status.DETECTED ||
                newStatus == TrackableBehaviour.Status.TRACKED)
            {
                OnTrackingFound();
            }
            else
            {
                OnTrackingLost();
            }
        }

        private void OnTrackingFound()
        {
            // Passing true includes inactive children, so components under disabled objects are
            // switched as well.
            Renderer[] rendererComponents = GetComponentsInChildren<Renderer>(true);
            Collider[] colliderComponents = GetComponentsInChildren<Collider>(true);
            WireframeBehaviour[] wireframeComponents = GetComponentsInChildren<WireframeBehaviour>(true);
         
            // Enable rendering:
            foreach (Renderer component in rendererComponents)
                component.enabled = true;

            // Enable colliders:
            foreach (Collider component in colliderComponents)
                component.enabled = true;

            // Enable wireframe
            foreach (WireframeBehaviour component in wireframeComponents)
                component.enabled = true;

            Debug.Log("Trackable " + mTrackableBehaviour.TrackableName + " found");

            // On mobile data the video waits until the user agrees to play without wifi.
            if (Application.internetReachability == NetworkReachability.ReachableViaCarrierDataNetwork &&
                !Singleton<NetMgr>.Instance.userPlayVideoWithoutWifi)
            {
                // The target's name goes to GetTrackerNoWifi instead of GetTracker, and hint 2
                // appears on the player's UI canvas for the user's choice.
                Singleton<videoPlayer>.Instance.GetTrackerNoWifi(mTrackableBehaviour.TrackableName);
                Singleton<NetMgr>.Instance.DisplayHint(Singleton<videoPlayer>.Instance.UICanvas, 2);
            }
            else
            {
                Singleton<videoPlayer>.Instance.GetTracker(mTrackableBehaviour.TrackableName);
            }
        }

        private void OnTrackingLost()
        {
            // The same three searches as on found, so every component enabled there is disabled
            // here.
            Renderer[] rendererComponents = GetComponentsInChildren<Renderer>(true);
            Collider[] colliderComponents = GetComponentsInChildren<Collider>(true);
            WireframeBehaviour[] wireframeComponents = GetComponentsInChildren<WireframeBehaviour>(true);
         
            // Disable rendering:
            foreach (Renderer component in rendererComponents)
                component.enabled = false;

            // Disable colliders:
            foreach (Collider component in colliderComponents)
                component.enabled = false;

            // Disable wireframe
            foreach (WireframeBehaviour component in wireframeComponents)
                component.enabled = false;

            Debug.Log("Trackable " + mTrackableBehaviour.TrackableName + " lost");
            // The player is told on every lost status, even when nothing was found before.
            Singleton<videoPlayer>.Instance.LostTracker();
        }
    }
}
