/*
 * When the player enters this trigger, passes this component's number to the player's EatAbility.
 */
using UnityEngine;
public class CountEaTS : MonoBehaviour
{
    public int number;
    void OnTriggerEnter(Collider other)
    {
        // Any other collider entering the trigger changes nothing.
        if(other.gameObject == Player.Instance.gameObject)
        {
            Player.Instance.GetAbility<EatAbility>().feaderNumber = number;
        }
    }
}
