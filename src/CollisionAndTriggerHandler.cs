/*
 * Fires inspector-assigned callbacks when an object tagged comparingTag enters this object's
 * trigger or collides with it. Each path clears its own flag when it fires and sets it again three
 * seconds later through Invoke, so contacts within that window are ignored. Either path can also
 * remove the component after firing.
 */
using UnityEngine;
using UnityEngine.Events;

public class CollisionAndTriggerHandler : MonoBehaviour {

    [Header("Collision")]
    [Tooltip("Should be checked for working of collision")]
    public bool isCollisionToBeCalled;
    public bool isDestroyAfterCollision;
    public UnityEvent collisionCallBack;

    [Header("Trigger")]
    [Tooltip("Should be checked for working of trigger")]
    public bool isTriggerToBeCalled;
    public bool isDestroyAfterTrigger;
    public UnityEvent triggerCallBack;

    [Header("Settings")]
    public string comparingTag = "PlayerCar";

    private void OnTriggerEnter(Collider collider)
    {
        if (isTriggerToBeCalled && collider.gameObject.CompareTag(comparingTag))
        {
            Debug.Log("Trigger Called");
            // The flag is cleared before the callback runs, so any re-entry during the callback or
            // in the next three seconds is ignored.
            isTriggerToBeCalled = false;
            Invoke("resetTriggerBool", 3);
            triggerCallBack.Invoke();
            if (isDestroyAfterTrigger)
            {
                // Destroy(this) removes only this component, not the game object.
                Destroy(this);
            }
        }
    }

    private void resetTriggerBool()
    {
        isTriggerToBeCalled = true;
    }

    private void OnCollisionEnter(Collision collision)
    {
        if (isCollisionToBeCalled && collision.gameObject.CompareTag(comparingTag))
        {
            Debug.Log("Collision called");
            isCollisionToBeCalled = false;
            collisionCallBack.Invoke();
            Invoke("resetColliderBool", 3);
            if (isDestroyAfterCollision)
            {
                Destroy(this);
            }
        }
    }


    private void resetColliderBool()
    {
        isCollisionToBeCalled = true;
    }
}
