// Stand-in for Google Mobile Ads: only what the game's scripts call.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace GoogleMobileAds.Common
{
    /// <summary>
    /// Runs queued actions in its next Update, on a hidden object kept across scenes.
    /// </summary>
    public class MobileAdsEventExecutor : MonoBehaviour
    {
        static MobileAdsEventExecutor instance;
        List<Action> queue = new List<Action>();

        public static void ExecuteInUpdate(Action action)
        {
            if (instance == null)
            {
                GameObject go = new GameObject("MobileAdsMainThreadExecuter");
                DontDestroyOnLoad(go);
                instance = go.AddComponent<MobileAdsEventExecutor>();
            }
            instance.queue.Add(action);
        }

        void Update()
        {
            List<Action> actions = queue;
            queue = new List<Action>();
            foreach (Action action in actions)
            {
                action();
            }
        }
    }
}
