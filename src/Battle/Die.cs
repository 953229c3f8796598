/*
 * Handles the Dead message by spawning each drop prefab at this object's position and then
 * destroying the object; Dead is virtual, so subclasses can replace it.
 */
using UnityEngine;

namespace Battle
{
	public class Die : BuMonoBehaviour {
		
		public	GameObject[] drop;
		[Header("Parameter")]
		public	int	score;
		
		[Header("Effect")]
		public string se = string.Empty;
		public string animationName = string.Empty;
		
		public virtual void Dead()
		{
			foreach (GameObject i in drop) {
				Instantiate(i, transform.position, Quaternion.identity);
			}
			Destroy(gameObject);
		}
	}
}
