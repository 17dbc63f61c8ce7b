using UnityEngine;
using Facebook.Unity;

public class FacebooInit : MonoBehaviour

{



    private void Awake()

    {

        // Init runs only once. When the scene reloads, the SDK is already up, so only an
        // activation event is logged.
        if (!FB.IsInitialized)

        {

            // Initialize the Facebook SDK

            FB.Init(InitCallback, OnHideUnity);

        }

        else

        {

            // Already initialized, signal an app activation App Event

            FB.ActivateApp();

        }

    }



    private void InitCallback()

    {

        if (FB.IsInitialized)

        {

            // Signal an app activation App Event

            FB.ActivateApp();

        }

        else

        {

            Debug.Log("Failed to Initialize the Facebook SDK");

        }

    }



    /// <summary>
    /// The SDK calls this when it shows or hides its own UI. Setting timeScale to zero freezes
    /// physics and scaled time until the game is shown again.
    /// </summary>
    private void OnHideUnity(bool isGameShown)

    {

        if (!isGameShown)

        {

            // Pause the game - we will need to hide

            Time.timeScale = 0;

        }

        else

        {

            // Resume the game - we're getting focus again

            Time.timeScale = 1;

        }

    }

}
