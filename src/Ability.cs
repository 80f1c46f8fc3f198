/*
 * Base component for an animal's abilities, which is on only while its deactivator list is empty.
 * Any Object can be registered as a deactivator (Health adds itself on death) and removed later.
 * Each change recomputes active and, when disableAbilityItself is set, also switches the
 * GameObject on or off. Subclasses fill in the empty virtual hooks such as Act, CheckItem and
 * UpdateLevel.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Ability : MonoBehaviour
{
    public Animal animal;

    public bool active;

    [HideInInspector]
    public bool playerAbility;
    [HideInInspector]
    public bool inMenu;

    [SerializeField]
    protected List<Object> deactivators;
    public int level;

    public bool disableAbilityItself = true;

    protected virtual void Awake()
    {
        deactivators = new List<Object>();
    }

    protected virtual void Start()
    {
        if(animal == Player.Instance)
        {
            playerAbility = true;
        }
        if (Application.loadedLevel == 0)
        {
            inMenu = true;
        }
    }

    protected virtual void OnEnable()
    {

    }

    protected virtual void OnDisable()
    {

    }

    protected virtual void UpdateState()
    {
        // A duplicate AddDeactivator is ignored, so one RemoveDeactivator per owner is enough to
        // lift its block.
        active = (deactivators.Count == 0);
        if (disableAbilityItself)
        {
            gameObject.SetActive((deactivators.Count == 0));
        }
    }

    public void AddDeactivator(Object deactivator)
    {
        if (!deactivators.Contains(deactivator))
        {
            deactivators.Add(deactivator);
            UpdateState();
        }
    }

    public bool RemoveDeactivator(Object deactivator)
    {
        bool result = deactivators.Remove(deactivator);
        UpdateState();
        return result;
    }

    public virtual void Act()
    {

    }

    public T GetAbility<T>() where T : Ability
    {
        return animal.GetAbility<T>();
    }

    public virtual bool CheckItem(GameObject item)
    {
        return true;
    }
    public virtual void UncheckItem(GameObject item)
    {

    }

    public virtual void UpdateLevel()
    {

    }

    protected virtual void OnDestroy()
    {

    }
}
