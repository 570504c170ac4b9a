using UnityEngine;

namespace DestroyIt
{
    public class DisableAfter : MonoBehaviour
    {

        public float seconds;               // Disable the object after X seconds.
        float timeLeft;
        public bool removeScript;
        bool isInitialized;

        // Use this for initialization
        void Start()
        {
            timeLeft = seconds;
            isInitialized = true;
        }

        private void OnEnable()
        {
            // Re-enabling restarts the countdown, so the object hides again after another full
            // delay.
            timeLeft = seconds;
        }

        // Update is called once per frame
        void Update()
        {
            if (!isInitialized)
                return;

            timeLeft -= Time.deltaTime;
            if (timeLeft <= 0)
            {
                gameObject.SetActive(false);
                // With removeScript, the component goes away after hiding, so a later re-enable
                // stays visible.
                if (removeScript)
                    Destroy(this);
            }
        }
    }

}
