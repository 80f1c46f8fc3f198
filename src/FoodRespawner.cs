/*
 * Hides a food object when it is eaten and shows it again 15 seconds later at its original place.
 * beEaten restores its original parent and pose, reports its exit to the player trigger, and turns
 * off its collider and renderer. Update then counts down, and beUnEanten turns both back on and
 * resets the timer.
 */
using UnityEngine;
using System.Collections;

public class FoodRespawner : MonoBehaviour
{
    private const float RespawnTime = 15f;
    private bool needResp = false;
    private float timeToRespawn = RespawnTime;
    private SphereCollider sphereCollider;
    private MeshRenderer meshRenderer;
    private Vector3 initPosition;
    private Quaternion initRotation;
    private Transform myParent;
    private Rigidbody rb;
    private PlayerTriggerCollider trigger;

    void Start()
    {
        trigger = PlayerTriggerCollider.Instance;
        rb = GetComponent<Rigidbody>();
        sphereCollider = GetComponent<SphereCollider>();
        meshRenderer = GetComponent<MeshRenderer>();
        myParent = transform.parent;

        initPosition = transform.position;
        initRotation = transform.rotation;
    }
    public void beEaten()
    {
        // The parent, position and rotation recorded in Start are restored, covering food that was
        // moved or reparented since then.
        transform.parent = myParent;
        // The exit is reported before the collider is disabled, so the trigger drops this object.
        trigger.OnTriggerExit(sphereCollider);
        transform.position = initPosition;
        transform.rotation = initRotation;
        sphereCollider.enabled = false;
        meshRenderer.enabled = false;
        needResp = true;
    }
    IEnumerator stopColide()
    {
        yield return new WaitForSeconds(0.1f);
        sphereCollider.enabled = false; 
    }

    private void beUnEanten()
    {
        sphereCollider.enabled = true;
        meshRenderer.enabled = true;
        needResp = false;
        timeToRespawn = RespawnTime;
    }

    void Update()
    {
        if (needResp)
        {
            timeToRespawn -= Time.deltaTime;
            if (timeToRespawn <= 0)
            {
                beUnEanten();
            }
        }
    }
}
