using UnityEngine;

/// <summary>
/// Cooldown mark under an ability's button; ActiveAbility shows it while the ability is on.
/// </summary>
public class btnCd : MonoBehaviour
{
}
