/*
 * Holds a link from this object to a MonsterBase and has no behaviour of its own.
 */
using UnityEngine;

public class MonsterDamagedArea : MonoBehaviour
{
	public MonsterBase MyMonsterBase;
}
