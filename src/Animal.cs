/*
 * Base class for creatures and vehicles. It gathers child Ability components, links each back to
 * this animal and looks them up by type. Contact with an object tagged Auto kills the animal two
 * seconds later through its Health ability. A map mark follows the animal until it is destroyed.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Animal : MonoBehaviour
{
    public enum Side { Ally, Neutral, Enemie }
    public Side side;
    public bool isVehicle;
    public WarZone myZone;
    [HideInInspector]
    public List<Ability> abilities;
    public AudioSource[] audioSources;
    protected Dictionary<System.Type, Ability> abilitiesDictionary;
    public Animator animator;
    public Rigidbody rb;

    #region generic accessors
    [SerializeField]
    protected GameObject mapMark;

    void OnValidate()
    {
        // Runs in the editor, and from Awake when the serialized list is null.
        abilities = new List<Ability>(GetComponentsInChildren<Ability>());
        foreach (Ability a in abilities)
        {
            a.animal = this;
        }
    }


    protected void Awake()
    {
        rb = GetComponent<Rigidbody>();

        if(abilities == null)
        {
            OnValidate();
        }

        abilitiesDictionary = new Dictionary<System.Type, Ability>();

        foreach (Ability a in abilities)
        {
            // Keyed by exact runtime type; when two children share a type, the first one found
            // wins.
            if(!abilitiesDictionary.ContainsKey(a.GetType()))
            {
                abilitiesDictionary.Add(a.GetType(), a);
            }
        }
        animator = GetComponentInChildren<Animator>();
        audioSources = GetComponentsInChildren<AudioSource>(true);
    }

    /// <summary>
    /// Exact-type lookup only; a subclass is found here only if GetAbility&lt;T&gt; cached it under
    /// that type earlier.
    /// </summary>
    public Ability GetAbility(System.Type type)
    {
        Ability ability;
        if(abilitiesDictionary.TryGetValue(type, out ability))
        {
            return ability;
        }

        return null;
    }

    public T GetAbility<T>() where T : Ability
    {
        Ability ability;
        if(abilitiesDictionary.TryGetValue(typeof(T), out ability))
        {
            return ability as T;
        }

        // Fallback for base types: the first ability castable to T is cached under typeof(T).
        // Example: asking for StatAbility when only Armor exists returns Armor. Failed casts throw
        // and are skipped.
        foreach(Ability a in abilities)
        {
            try
            {
                T aAsT = (T)a;
                if(aAsT != null)
                {
                    abilitiesDictionary.Add(typeof(T), aAsT);
                    return aAsT;
                }
            }
            catch(System.Exception e)
            {

            }
        }

        return null;
    }

    #endregion

    protected virtual void Update()
    {
        if(mapMark != null)
        {
            mapMark.transform.position = transform.position.XZ(mapMark.transform.position);
            mapMark.transform.rotation = transform.rotation;
        }
    }

    IEnumerator AutoDeath()
    {
        Health health = this.GetAbility<Health>();
        yield return new WaitForSeconds(2f);
        // Each Auto contact starts its own coroutine, and each one applies 10000 damage.
        health.ApplyDamage(10000);
    }

    protected virtual void OnCollisionEnter(Collision other)
    {
        if (other.gameObject.CompareTag("Auto")) {
            StartCoroutine(AutoDeath());
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Auto")) {
            StartCoroutine(AutoDeath());
        }
    }

    protected virtual void OnDestroy()
    {
        Destroy(mapMark);
    }
}
