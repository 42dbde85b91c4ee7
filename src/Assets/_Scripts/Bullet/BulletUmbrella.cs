/*
 * Any bullet on the Attack layer that enters this trigger is sent into DestroyThisBullet.
 */
using UnityEngine;

public class BulletUmbrella : MonoBehaviour
{
	void OnTriggerEnter2D(Collider2D collision)
	{
		// 총알은 우산에 맞으면 릴리즈 시킨다
		if (LayerController.IsSameLayer(collision.gameObject, "Attack"))
		{
			if (collision.gameObject.GetComponent<BulletBase>())
				collision.gameObject.GetComponent<BulletBase>().DestroyThisBullet();
		}
	}


}
