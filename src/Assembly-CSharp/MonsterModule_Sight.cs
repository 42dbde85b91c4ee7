/*
 * Lets a monster change the player's light through the player singleton's effector: switch it on
 * or off, set its size, or grow and shrink it by a step.
 */
using UnityEngine;

public class MonsterModule_Sight : MonoBehaviour
{
	public void OnOffSight()
	{
		Singleton<PlayerBase>.Instance._Effector.SetLight(this.b_SightToOnOff);
	}

	public void ChangeSight()
	{
		Singleton<PlayerBase>.Instance._Effector.ChangeLightSize(this.SightToChange);
	}

	public void AddSight()
	{
		// Only the x sum is tested: a scale of 0.5 plus a step of -0.6 gives -0.1, so the size
		// falls back to 0.4 by 0.3 instead of going negative.
		if (Singleton<PlayerBase>.Instance._Effector.BackLight.transform.localScale.x + this.SightToAdd.x > 0f)
		{
			Singleton<PlayerBase>.Instance._Effector.ChangeLightSize(new Vector2(Singleton<PlayerBase>.Instance._Effector.BackLight.transform.localScale.x + this.SightToAdd.x, Singleton<PlayerBase>.Instance._Effector.BackLight.transform.localScale.y + this.SightToAdd.y));
			return;
		}
		Singleton<PlayerBase>.Instance._Effector.ChangeLightSize(new Vector2(0.4f, 0.3f));
	}

	public bool b_UseOnOff;

	public bool b_SightToOnOff;

	public bool b_UseChange;

	public Vector2 SightToChange;

	public bool b_UseAdd;

	public Vector2 SightToAdd;
}
