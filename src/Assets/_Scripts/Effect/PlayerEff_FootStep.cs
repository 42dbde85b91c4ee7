/*
 * Picks the footstep particle's start colour on enable from the current scene name.
 */
using UnityEngine;

public class PlayerEff_FootStep : MonoBehaviour
{
	public ParticleSystem particle;
	public EffColorSet[] effcolorset;

	private string currentSceneName;

	public Color DefaultColor = Color.white;
	void OnEnable()
	{
		currentSceneName = Singleton<StaticDataManager>.Instance.str_CurrentSceneName;
		// Entries are applied in order, and a later match or non-scene entry overwrites an earlier
		// one, so the last applicable entry decides the colour.
		for (int i = 0; i < effcolorset.Length; i++)
		{
			if (effcolorset[i].b_useChangeBySceneName)
			{
				if (currentSceneName.Contains(effcolorset[i].str_SceneName))
				{
					particle.startColor = effcolorset[i].color;
				}
			}
			else
			{
				particle.startColor = DefaultColor;
			}
		}
	}
}
