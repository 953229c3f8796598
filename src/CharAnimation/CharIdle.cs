/*
 * Plays idle or neutral clips once the object has stood still long enough. Update measures the
 * time without movement, refreshes the clip names from CharBase's base animation, and then plays
 * or releases at its own priority.
 */
using UnityEngine;

namespace CharAnimation
{
	/// <summary>
	/// Runs after CharBase (-100), whose base name it reads.
	/// </summary>
	[DefaultExecutionOrder(-99)]
	public class CharIdle : BuMonoBehaviour {
		
		CharBase	anim;
		CharDir	cdir;
		
		DirAnimationName	dirAnimationNameAtIdle = new DirAnimationName("I");
		/// <summary>
		/// Clip names take the form base_I plus a direction, or base_N plus a direction; a base of
		/// hero facing right gives hero_IR or hero_NR.
		/// </summary>
		DirAnimationName	dirAnimationNameAtNeutral = new DirAnimationName("N");
		
		[Header("Animation")]
		public	float	idleTime = 2f;
		public	float	neutralTime = 0.1f;
		
		Vector3	oldPosition;
		/// <summary>
		/// Seconds without any change of position; any movement resets it to 0.
		/// </summary>
		float	idelTimer;
		
		[Header("Option")]
		public	int	priority = 55;
		public	bool	isIdleEnable;
		public	bool	isNeutralEnable;
		
		// Use this for initialization
		void Start () {
			anim = GetComponent<CharBase>();
			cdir = GetComponent<CharDir>();
			
			oldPosition = transform.position;
		}
		
		void	SetIdleAnimationName()
		{
			string 	n = anim.GetBaseAnime();
			if (isIdleEnable)	dirAnimationNameAtIdle.Setup(n);
			if (isNeutralEnable) dirAnimationNameAtNeutral.Setup(n);
		}
		
		void	PlayIdleAnimation()
		{
			// Idle is checked first, so after 2 seconds still, the idle clip replaces the neutral
			// clip that began after 0.1 seconds.
			if (isIdleEnable && idelTimer > idleTime) {
				// The lookup uses the four-way or horizontal facing from CharDir; the dictionary
				// only has keys for Up, Down, Right and Left.
				anim.Play(dirAnimationNameAtIdle.field[cdir.charDir], priority);
			}
			else if (isNeutralEnable && idelTimer > neutralTime) {
				anim.Play(dirAnimationNameAtNeutral.field[cdir.charDir], priority);
			}
			else {
				// Releases the priority only if this component still holds it at 55.
				anim.Stop(priority);
			}
		}
		
		// Update is called once per frame
		void Update () {
			
			if (oldPosition == transform.position) {
				idelTimer += Time.deltaTime;
			}
			else {
				idelTimer = 0;
			}
			oldPosition = transform.position;
			
			SetIdleAnimationName();
			PlayIdleAnimation();
		}
	}
}
