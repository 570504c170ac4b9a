using UnityEngine;

namespace DestroyIt
{
    public class DestroyAfter : MonoBehaviour
    {

        public float seconds;               // Destroy the object after X seconds.
        float timeLeft;
        bool isInitialized;

        // Use this for initialization
        void Start()
        {
            timeLeft = seconds;
            isInitialized = true;
        }

        private void OnEnable()
        {
            // Re-enabling restarts the full countdown. Start sets it too, because OnEnable runs
            // before Start on the first enable.
            timeLeft = seconds;
        }

        // Update is called once per frame
        void Update()
        {
            if (!isInitialized)
                return;

            timeLeft -= Time.deltaTime;
            // A seconds value of zero or less destroys the object on the first Update.
            if (timeLeft <= 0)
                Destroy(gameObject);
        }
    }

}
