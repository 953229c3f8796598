/*
 * Handles combat between objects that carry this component. HitEnter records this object's
 * position and sends Damage, with this component as the argument, to the object that was hit.
 * Damage applies the attacker's power less this object's defence, starts a short invulnerability
 * window that Update counts down, and either sends Dead to this object or spawns the drop prefabs.
 * SetCharDir keeps a facing that is reduced to horizontal or four-way.
 */
using UnityEngine;

/**
 *　battle
 */
namespace Battle
{
	[RequireComponent(typeof(Hit))]
	[RequireComponent(typeof(Die))]
	
	public class Battle : BuMonoBehaviour
	{
		[Header("Parameter")]
		public	int	hp = 1;
		public	int	ap = 1;
		public	int	dp = 1;
		public	float	hitWait = 0.2f;
		float	_hitWait;
		
		public	GameObject[] drop;
		
		[Header("Option")]
		public	bool	isUndead;
		public	bool	isHorizontalOnly;
		
		[Header("Effect")]
		public string se = string.Empty;
		public string animationName = string.Empty;
		
		[HideInInspector]
		public Vector3	pos;
		[HideInInspector]
		public Dir8	charDir = Dir8.Right;
		
		public	void HitEnter(GameObject obj)
		{
			pos = transform.position;
			// DontRequireReceiver lets the hit land harmlessly on objects that have no Damage
			// handler.
			obj.SendMessage("Damage", this, SendMessageOptions.DontRequireReceiver);
		}
	
		public	void	Damage(Battle enemy)
		{
			// While the timer from the previous hit is still running, further hits are ignored, so
			// one contact lasting several frames costs hp only once per hitWait.
			if (_hitWait > 0)	return;
			
			// At least 1 damage is always dealt: with ap 1 and dp 3, Max(-2, 1) gives 1.
			hp -= Mathf.Max (enemy.ap - dp, 1);
			_hitWait = hitWait;
			// Dead is handled on this same object, for example by the required Die component; an
			// undead object can go to zero or below and keep running.
			if (hp <= 0 && !isUndead) {
				SendMessage("Dead");
				return;
			}
			// Drops are spawned on every hit that does not kill.
			if (drop != null) {
				foreach (GameObject i in drop) {
					Instantiate(i, transform.position, Quaternion.identity);
				}
			}
		}
		
		public	void	SetCharDir(Dir8 d)
		{
			if (isHorizontalOnly) {
				d = DirUtil.Dir8ToDirH(d);
			}
			else {
				d = DirUtil.Dir8ToDir4(d);
			}
			// A Neutral direction keeps the previous facing instead of clearing it.
			if (d == Dir8.Neutral)	return;
			charDir = d;
		}
		
		void	Update()
		{
			// The timer keeps counting down below zero; any value of zero or less allows the next
			// hit.
			_hitWait -= Time.deltaTime;
		}
	}
}
