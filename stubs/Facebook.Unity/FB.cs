// Plain stand-in for the Facebook SDK (Facebook.Unity): no network and no sign-in. Its state
// lasts for the process, as the SDK's does across scene reloads.
using UnityEngine;

namespace Facebook.Unity
{
    public delegate void InitDelegate();

    public delegate void HideUnityDelegate(bool isUnityShown);

    public static class FB
    {
        static HideUnityDelegate hideUnity;

        public static bool IsInitialized { get; private set; }
        public static int activations { get; private set; }

        public static void Init(InitDelegate onInitComplete, HideUnityDelegate onHideUnity)
        {
            IsInitialized = true;
            hideUnity = onHideUnity;
            onInitComplete();
        }

        public static void ActivateApp()
        {
            activations++;
            Debug.Log("Facebook SDK: app activation " + activations);
        }

        // The host hides the game behind the SDK's UI (false) and shows it again (true).
        public static void ShowGame(bool isUnityShown) => hideUnity?.Invoke(isUnityShown);
    }
}
