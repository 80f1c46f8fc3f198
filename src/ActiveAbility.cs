/*
 * Adds activators to the deactivator rule: the ability runs only with at least one activator and
 * no deactivator. Every add or remove calls UpdateState. That switches the GameObject if
 * configured, calls OnEnable or OnDisable directly to update the player's button, and shows or
 * hides the button's cooldown child. Update prunes destroyed entries from both lists each frame.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ActiveAbility : Ability
{
    [SerializeField]
    protected List<Object> activators;
    public Button button;
    public Sprite buttonSprite;
    public float coolDown;
    private btnCd buttonCoolDown;
    public bool disableButtonOnDeactivate = true;

    protected override void Awake()
    {
        base.Awake();
        activators = new List<Object>();
    }

    protected override void Start()
    {
        base.Start();
        // The cooldown display is looked up only for the player outside scene 0, so for other
        // animals it stays null and UpdateState skips it.
        if (Application.loadedLevel != 0 && playerAbility)
        {
            buttonCoolDown = button.GetComponentInChildren<btnCd>(true);
        }
        // With no activators yet, this first UpdateState starts the ability switched off.
        UpdateState();
    }

    protected override void OnEnable()
    {
        base.OnEnable();

        if (animal == Player.Instance && button)
        {
            button.interactable = true;
            if (disableButtonOnDeactivate)
            {
                button.gameObject.SetActive(true);
            }
        }
    }

    protected override void OnDisable()
    {
        base.OnDisable();

        if (animal == Player.Instance)
        {
            if (button != null)
            {
                button.interactable = false;
                if (disableButtonOnDeactivate)
                {
                    button.gameObject.SetActive(false);
                }
            }
            else
            {
                Debug.Log("Button missing!");
            }
        }
    }

    protected virtual void Update()
    {
        for (int i = 0; i < activators.Count; i++)
        {
            // Destroyed Unity objects compare equal to null; stepping i back keeps the element
            // that shifts into the removed slot from being skipped.
            if (activators[i] == null)
            {
                activators.RemoveAt(i);
                i--;
            }
        }
        for (int i = 0; i < deactivators.Count; i++)
        {
            if (deactivators[i] == null)
            {
                deactivators.RemoveAt(i);
                i--;
            }
        }
    }

    protected override void UpdateState()
    {
        bool result = (deactivators.Count == 0 && activators.Count > 0);
        if (disableAbilityItself)
        {
            gameObject.SetActive(result);
        }
        if (result)
        {
            // These hooks are called directly, so the button updates even when
            // disableAbilityItself is false and the GameObject's state does not change; with it
            // true, Unity may also invoke them through SetActive.
            OnEnable();
        }
        else
        {
            OnDisable();
        }
        if (buttonCoolDown != null)
        {
            buttonCoolDown.gameObject.SetActive(result);
        }
    }

    public void AddActivator(Object activator)
    {
        if (!activators.Contains(activator))
        {
            activators.Add(activator);
            UpdateState();
        }
    }

    public bool RemoveActivator(Object activator)
    {
        bool result = activators.Remove(activator);
        UpdateState();
        return result;
    }

    public virtual void ClearActivators()
    {
        while (activators.Count > 0)
        {
            activators.RemoveAt(0);
        }
        UpdateState();
    }
}
