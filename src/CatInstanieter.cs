/*
 * Unity component holding a cat GameObject reference, with an empty trigger-enter handler.
 */
using UnityEngine;
public class CatInstanieter : MonoBehaviour
{
    public GameObject cat;
    void OnTriggerEnter()
    {
        
    }
}
