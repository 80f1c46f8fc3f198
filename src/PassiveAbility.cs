/*
 * Runs Act on a schedule chosen by type: every frame, every physics step, or every refreshTime
 * seconds, while None runs nothing. OnEnable starts the chosen loop coroutine and OnDisable stops
 * it, and a loop also ends once the component is disabled. Before each Act, refreshTime is set to
 * the frame or fixed delta, but left as configured for TimedDelay, so subclasses can multiply
 * per-second rates by it.
 */
using System.Collections;
using UnityEngine;

public class PassiveAbility : Ability
{
    public RefreshType type;
    public float refreshTime;
    public float delay = 0;

    Coroutine mainCoroutine;

    public enum RefreshType
    {
        Update,
        FixedUpdate,
        TimedDelay,
        None
    };

    protected override void OnEnable()
    {
        base.OnEnable();
        switch (type)
        {
            case RefreshType.Update:
                mainCoroutine = StartCoroutine(UpdateCoroutine());
                break;
            case RefreshType.FixedUpdate:
                mainCoroutine = StartCoroutine(FixedUpdateCoroutine());
                break;
            case RefreshType.TimedDelay:
                mainCoroutine = StartCoroutine(TimedCoroutine());
                break;
        }
    }

    protected override void OnDisable()
    {
        base.OnDisable();

        if (mainCoroutine != null)
        {
            StopCoroutine(mainCoroutine);
        }
    }

    IEnumerator UpdateCoroutine()
    {
        while (enabled)
        {
            yield return null;
            if (delay != 0)
            {
                // A positive delay is waited out once and then reduced by the waited amount,
                // normally to zero, so later iterations skip it. A negative delay is reset to
                // zero.
                yield return Delay();
            }
            refreshTime = Time.deltaTime;
            Act();
        }
    }

    IEnumerator FixedUpdateCoroutine()
    {
        while (enabled)
        {
            yield return new WaitForFixedUpdate();
            if (delay != 0)
            {
                yield return Delay();
            }
            refreshTime = Time.fixedDeltaTime;
            Act();
        }
    }

    IEnumerator TimedCoroutine()
    {
        while (enabled)
        {
            yield return new WaitForSeconds(refreshTime);
            if (delay != 0)
            {
                yield return Delay();
            }
            Act();
        }
    }

    IEnumerator Delay()
    {
        if (delay > 0)
        {
            float tempDelay = delay;
            yield return new WaitForSeconds(tempDelay);
            delay -= tempDelay;
        }
        else if (delay < 0)
        {
            delay = 0;
        }
    }
}
