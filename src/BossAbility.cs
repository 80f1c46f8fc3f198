/*
 * On Start, places a BossStartPos marker at the boss's spawn point under the map marks container
 * and caches its aggressive and path-finding abilities.
 */
using UnityEngine;
using LANRIDOR;
public class BossAbility : PassiveAbility
{
    Transform startPos;

	AgressiveAbility agressiveAbility;
	PathFindAbility pathFindAbility;
	
	
	protected override void Start ()
	{
		base.Start();
        startPos = new GameObject("BossStartPos").transform;
        startPos.position = transform.position;
        startPos.parent = LANRIDOR.GameManager.Instance.mapMarksContainer;
		agressiveAbility = GetAbility<AgressiveAbility>();
		pathFindAbility = GetAbility<PathFindAbility>();
	}
}
