/*
 * Turns on every Collider on this object once a countdown of seconds has run out, and then removes
 * itself. Start sets the countdown and each enable restarts it. Update subtracts the frame time
 * and acts once the count reaches zero or below.
 */
using UnityEngine;

namespace DestroyIt
{
    public class EnableColliderAfter : MonoBehaviour
    {

        public float seconds;               // Enable the colliders after X seconds.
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

            timeLeft -= Time.deltaTime;
            if (timeLeft <= 0)
            {
                Collider[] l_collider = gameObject.GetComponents<Collider>();
                for (int i = 0; i < l_collider.Length; i++)
                {
                    l_collider[i].enabled = true;
                }
                // The component is removed after one pass, so colliders that are disabled later
                // stay off.
                Destroy(this);
            }
        }
    }

}
