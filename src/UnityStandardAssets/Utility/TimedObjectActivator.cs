/*
 * Schedules timed actions on objects listed in the inspector. In Awake, each entry either starts a
 * coroutine or hands its target to Destroy with the entry's delay. The coroutine waits that delay
 * and then activates or deactivates the target, or reloads the scene. The coroutines run on this
 * component, so they stop if its object is disabled or destroyed first.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace UnityStandardAssets.Utility
{
    public class TimedObjectActivator : MonoBehaviour
    {
        public enum Action
        {
            Activate,
            Deactivate,
            Destroy,
            ReloadLevel,
            Call
        }


        [Serializable]
        public class Entry
        {
            public GameObject target;
            public Action action;
            public float delay;
        }


        [Serializable]
        public class Entries
        {
            public Entry[] entries;
        }

        public Entries entries = new Entries();

        private void Awake()
        {
            foreach (var entry in entries.entries)
            {
                switch (entry.action)
                {
                    case Action.Activate:
                        StartCoroutine(Activate(entry));
                        break;

                    case Action.Deactivate:
                        StartCoroutine(Deactivate(entry));
                        break;

                    case Action.Destroy:
                        // Destroy takes the delay itself, so no coroutine is needed here.
                        Destroy(entry.target, entry.delay);
                        break;

                    case Action.ReloadLevel:
                        StartCoroutine(ReloadLevel(entry));
                        break;
                }
            }
        }


        private IEnumerator Activate(Entry entry)
        {
            yield return new WaitForSeconds(entry.delay);
            entry.target.SetActive(true);
        }


        private IEnumerator Deactivate(Entry entry)
        {
            yield return new WaitForSeconds(entry.delay);
            entry.target.SetActive(false);
        }


        private IEnumerator ReloadLevel(Entry entry)
        {
            yield return new WaitForSeconds(entry.delay);
            // Reloads, by name, the scene at index 0 among those currently loaded.
            SceneManager.LoadScene(SceneManager.GetSceneAt(0).name);
        }
    }
}
