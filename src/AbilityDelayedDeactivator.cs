/*
 * When destroyed, removes its own GameObject from parent's deactivators.
 */
using UnityEngine;

public class AbilityDelayedDeactivator : MonoBehaviour {
    

    public Ability parent;
 
    void OnDestroy(){
        parent.RemoveDeactivator(gameObject);
    }

}
