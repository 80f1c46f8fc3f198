/*
 * Sprint driven by Enable and Disable. Enable multiplies move speed by the current level's factor
 * and sets forward, and Disable divides it back out. The active flag guards both so the factor is
 * applied only once. While active, each tick drains endurance and moves forward; running out
 * disables both the sprint and its button.
 */
using UnityEngine;
using UnityEngine.UI;

public class SprintAbility : PassiveAbility
{
    public Button button;

    public float[] perLevelSpeedMultipliers;

    MoveAbility moveAbility;
    Endurance endurance;
    public float enduranceDecrease = 5;
    private float startTime;

    public GameObject[] trails;
    public AudioSource s;

    protected override void Start()
    {
        base.Start();
        // Registering itself as a deactivator clears active, so the first Enable call is the one
        // that applies the speed factor.
        AddDeactivator(this);
        moveAbility = GetAbility<MoveAbility>();
        endurance = GetAbility<Endurance>();
    }

    public void Enable()
    {
        if (!active && endurance.Value > 0)
        {
            active = true;

            // level must index perLevelSpeedMultipliers. For example, factor 2 turns
            // speedMultiplyer 1 into 2 until Disable divides it back.
            moveAbility.speedMultiplyer *= perLevelSpeedMultipliers[level];
            moveAbility.forward = true;
            if (animal.rb.isKinematic)
            {
                animal.animator.SetBool("glide", true);
                foreach (GameObject g in trails)
                {
                    g.SetActive(true);
                }
            }
        }
    }

    public void Disable()
    {
        if (active)
        {
            moveAbility.speedMultiplyer /= perLevelSpeedMultipliers[level];
            active = false;
            moveAbility.forward = false;
            animal.animator.SetBool("glide", false);
            foreach (GameObject g in trails)
            {
                g.SetActive(false);
            }
        }
    }

    public override void Act()
    {
        base.Act();
        if (s && active && !s.isPlaying)
        {
            s.Play();
        }
        if (active)
        {
            endurance.Value -= enduranceDecrease * refreshTime;
            moveAbility.MoveForward();
        }
        if (endurance.Value <= 0)
        {
            if (button)
            {
                button.interactable = false;
            }
            Disable();
        }
        else if (button)
        {
            button.interactable = true;
        }
    }

}
