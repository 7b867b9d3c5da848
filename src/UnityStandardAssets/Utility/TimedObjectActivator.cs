/*
 * Runs a list of timed actions set in the inspector: on Awake each entry is dispatched by its
 * action to a delayed coroutine or a delayed Destroy, so all timers start together.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace UnityStandardAssets.Utility
{
    public class TimedObjectActivator : MonoBehaviour
    {

        public Entries entries = new Entries();

        // Use this for initialization
        private void Awake()
        {
            // Entries do not wait on each other; each counts its own delay from Awake, not from
            // the previous entry.
            foreach (Entry entry in entries.entries) {
                switch (entry.action) {
                    case Action.Activate:
                        StartCoroutine(Activate(entry));
                        break;
                    case Action.Deactivate:
                        StartCoroutine(Deactivate(entry));
                        break;
                    case Action.Destroy:
                        // Destroy takes the delay itself, so this action needs no coroutine.
                        Destroy (entry.target, entry.delay);
                        break;
                    case Action.ReloadLevel:
                        StartCoroutine(ReloadLevel(entry));
                        break;
                }

            }
        }

        private IEnumerator Activate (Entry entry)
        {
            // WaitForSeconds uses scaled time, so a timeScale of 0 holds these actions back.
            yield return new WaitForSeconds(entry.delay);
            entry.target.SetActive(true);
        }

        private IEnumerator Deactivate (Entry entry)
        {
            yield return new WaitForSeconds(entry.delay);
            entry.target.SetActive(false);
        }

        private IEnumerator ReloadLevel (Entry entry)
        {
            yield return new WaitForSeconds(entry.delay);
            // Reloads the first currently loaded scene, by load order rather than build index.
            UnityEngine.SceneManagement.SceneManager.LoadScene (UnityEngine.SceneManagement.SceneManager.GetSceneAt (0).name);
        }


        public enum Action
        {
            Activate,
            Deactivate,
            Destroy,
            ReloadLevel,
            Call
        }


        /// <summary>
        /// Serializable so Unity stores each entry with this component and shows it in the
        /// inspector.
        /// </summary>
        [System.Serializable]
        public class Entry
        {
            public GameObject target;    // the game object to target
            public Action action;       // the action that should be performed on that object
            public float delay;         // the delay before that action is performed
        }


        [System.Serializable]
        public class Entries
        {
            public Entry[] entries;     // The entries that define the actions to perform on objects
        }
    }
}
