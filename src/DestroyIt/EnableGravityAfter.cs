/*
 * Switches on gravity for this object's Rigidbody after seconds have passed, and then removes
 * itself. Start sets the countdown and each enable resets it. Update decrements it by the frame
 * time.
 */
using UnityEngine;

namespace DestroyIt
{
    public class EnableGravityAfter : MonoBehaviour
    {

        public float seconds;               // Enable gravity after X seconds.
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
            timeLeft = seconds;
        }

        // Update is called once per frame
        void Update()
        {
            if (!isInitialized)
                return;

            // With no Rigidbody the component removes itself at once, because there is nothing to
            // switch on.
            if (GetComponent<Rigidbody>() == null)
            {
                Destroy(this);
                return;
            }

            timeLeft -= Time.deltaTime;
            if (timeLeft <= 0)
            {
                GetComponent<Rigidbody>().useGravity = true;
                Destroy(this);
            }
        }
    }

}
