/*
 * Moves an animal from moveDirection: x turns the body, y moves it forward or back, and z raises
 * it. Act takes one branch for non-kinematic bodies and another for kinematic ones, which play the
 * fly sound and, for the player, cap the height above ground. FixedUpdate handles the forward
 * flag, set by SetForward or the sprint ability. With the flag set it moves forward every physics
 * step and cycles the glide animation, and on kinematic bodies it adjusts endurance once per
 * second.
 */
using System.Collections;
using UnityEngine;
using System.Collections.Generic;

public class MoveAbility : PassiveAbility
{
    public Vector3 moveDirection; 

    public float moveSpeed = 1;
    public float speedMultiplyer = 1;
    public float rotateSpeed = 90;
    public float jumpMultiplier = 1;
    public float maxMoveBackSpeed = 0.3f;

    Vector3 fwr = Vector3.zero;
    float timeInFlight;
    float glideTime;
    float glideStoppedUntil;
    Rigidbody rb;
    public bool forward;
    Endurance endurance;
    FlyAbility flyAbility;
    public AudioSource fly;
    public bool flyingHigh;
    public bool flyingLow;
    private float heightFactor;
    Manuvrability manuvrability;
    public LayerMask lm;
    public PlayerTriggerCollider ptc;

    protected override void Start()
    {
        rb = animal.GetComponent<Rigidbody>();
        flyAbility = GetAbility<FlyAbility>();
        base.Start();
        endurance = GetAbility<Endurance>();
        if (Application.loadedLevel != 0)
        {
            if (playerAbility)
            {
                fly = GameObject.Find("griffin_fly_2").GetComponent<AudioSource>();
                manuvrability = GetAbility<Manuvrability>();
            }
        }
    }

    void FixedUpdate()
    {
        if (rb.isKinematic)
        {
            // Example: with a 0.02 s fixed step, endurance gains 1 after 50 steps. The gain is
            // cancelled while up is non-zero, which only the non-player kinematic branch of Act
            // sets.
            timeInFlight += Time.fixedDeltaTime;
            if (timeInFlight >= 1)
            {
                timeInFlight = 0;
                if (endurance)
                {
                    endurance.Value += 1;
                    if (up != Vector3.zero)
                        endurance.Value--;
                }
            }
        }
        if (forward)
        {
            MoveForward();
            // After 5 seconds of continuous forward motion, glide is switched off for 1 or 2 seconds
            // and the counter restarts.
            if (glideTime >= 5)
            {
                glideTime = 0;
                // While the pause lasts, glideTime does not advance, so the next five-second count
                // starts only after it ends.
                StartCoroutine(StopGlide(UnityEngine.Random.Range(1, 3)));
            }
            else if (Time.time >= glideStoppedUntil)
            {
                if (animal.animator)
                {
                    animal.animator.SetBool("glide", true);
                }
                glideTime += Time.fixedDeltaTime;
            }
        }
        else
        {
            if (animal.animator)
            {
                animal.animator.SetBool("glide", false);
            }
        }
    }

    IEnumerator StopGlide(int p)
    {
        glideStoppedUntil = Time.time + p;
        if (animal.animator)
        {
            animal.animator.SetBool("glide", false);
        }
        yield return new WaitForSeconds(p);
    }

    public void SetForward()
    {
        forward = true;
    }

    public void UnSetForward()
    {
        forward = false;
    }

    public void MoveForward()
    {
        if (animal.animator)
        {
            animal.animator.SetFloat("moveForward", 1);
        }
        // A non-kinematic body moves at half speed. Example: moveSpeed 1, multiplier 2 and
        // refreshTime 0.02 move 0.04 units when kinematic and 0.02 otherwise.
        if (rb.isKinematic)
        {
            animal.transform.Translate(Vector3.forward * moveSpeed * speedMultiplyer * refreshTime);
        }
        else
        {
            animal.transform.Translate(Vector3.forward * moveSpeed * speedMultiplyer/2 * refreshTime);
        }
    }

    Vector3 up = Vector3.zero;

    public override void Act()
    {
        base.Act();
        // Animals named Tank or TankEnemy are dropped onto whatever a downward ray hits below
        // them.
        if(animal.name == "Tank" || animal.name == "TankEnemy")
        {
            RaycastHit hit;
            if(Physics.Raycast(animal.transform.position, Vector3.down, out hit, Mathf.Infinity))
            {
                if (hit.point.y < animal.transform.position.y)
                    animal.transform.position = hit.point;
            }
        }
        // Backward input is scaled before normalising, so y of -1 with maxMoveBackSpeed 0.3
        // becomes -0.3. Longer vectors such as (1,1) are normalised so that combined input is not
        // faster.
        if(moveDirection.y < 0)
        {
            moveDirection.y *= maxMoveBackSpeed;
        }

        if(moveDirection.magnitude > 1)
        {
            moveDirection.Normalize();
        }

        // heightFactor halves speed below height 50 when flying high, or above 50 when flying low.
        // Only non-player ground movement uses it.
        if (flyingHigh)
        {
            if (animal.transform.position.y < 50)
                heightFactor = 0.5f;
            else
                heightFactor = 1f;
        }
        else if (flyingLow)
        {
            if (animal.transform.position.y > 50)
                heightFactor = 0.5f;
            else
                heightFactor = 1f;
        }
        else
        {
            heightFactor = 1f;
        }

        if (!rb.isKinematic)
        {
            if (playerAbility)
            {
                // The player only turns here; forward input above 0.1 calls flyAbility.Fly instead
                // of translating.
                animal.transform.Rotate(Vector3.up * moveDirection.x * rotateSpeed * refreshTime);

                if (moveDirection.y > 0.1f)
                {
                    flyAbility.Fly();
                }
            }
            else
            {
                animal.transform.Translate(Vector3.forward * moveDirection.y * moveSpeed * speedMultiplyer * refreshTime * heightFactor);
                animal.transform.Rotate(Vector3.up * moveDirection.x * rotateSpeed * refreshTime);
            }

            if (animal.animator)
            {
                // name is this ability's own GameObject, not the animal's. Animators under Wolf or
                // Wolf(Clone) take a single speed parameter instead of moveForward and rotate.
                if (name != "Wolf" && name != "Wolf(Clone)")
                {
                    animal.animator.SetFloat("moveForward", moveDirection.y * speedMultiplyer);
                    animal.animator.SetFloat("rotate", moveDirection.x);
                }
                else
                {
                    animal.animator.SetFloat("speed", moveDirection.y * speedMultiplyer);
                }
            }
        }
        else
        {
            if (fly)
            {
                if (!fly.isPlaying)
                {
                    fly.Play();
                }
            }
            if (playerAbility)
            {
                // Example with moveSpeed and both multipliers at 1: y of -0.5 gives fwr
                // (0,12,-1.5), which Translate turns into (0,-6,0.75) per unit of refreshTime,
                // mostly descending. Forward input moves straight up instead.
                if (moveDirection.y > 0)
                {
                    fwr = Vector3.up;
                }
                else
                {
                    fwr = 8 * Vector3.up - Vector3.forward;
                }
                fwr = 1.5f * fwr * speedMultiplyer;

      
                    up = Vector3.zero;
                
            }
            else
            {
                fwr = 1.5f * Vector3.forward * speedMultiplyer;
                // Non-player bodies move along local forward and use z for vertical motion. The
                // player's up stays zero, so z has no effect for the player.
                up = Vector3.up;
            }
                animal.transform.Translate(fwr * moveDirection.y * moveSpeed * speedMultiplyer * refreshTime + up * moveDirection.z * moveSpeed * speedMultiplyer * refreshTime);
                animal.transform.Rotate(Vector3.up * moveDirection.x * rotateSpeed * refreshTime);
                if (playerAbility)
                {
                    RaycastHit hit;
                    // The ray hits only layers in lm. If the ground below is more than 50 units
                    // away, the player is placed exactly 50 above the hit point.
                    if (Physics.Raycast(Player.Instance.transform.position, Vector3.down, out hit, float.PositiveInfinity, lm)
                        && (hit.point - Player.Instance.transform.position).magnitude > 50)
                    {
                        animal.transform.position = new Vector3(animal.transform.position.x, hit.point.y + 50, animal.transform.position.z);
                    }
                }

            if (animal.animator)
            {
                if (name != "Wolf" && name != "Wolf(Clone)")
                {
                    animal.animator.SetFloat("moveForward", moveDirection.y * speedMultiplyer);
                    animal.animator.SetFloat("rotate", moveDirection.x);
                }
                else
                {
                    animal.animator.SetFloat("speed", moveDirection.y * speedMultiplyer);
                }
            }
        }

    }
}
