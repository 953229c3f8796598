/*
 * Plays a named clip on CharBase at this priority, 100 by default, which is above the idle and
 * side defaults. An empty name, "none" or "stop" releases the priority instead.
 */
using UnityEngine;

namespace CharAnimation
{
	public class CharEvent : BuMonoBehaviour {
		
		CharBase	charbase;
		
		public	int	priority = 100;
		
		void	Awake()
		{
			charbase = GetComponent<CharBase>();
		}
		
		public	void	PlayAnimation(string n)
		{
			if (n == string.Empty || n == "none" || n == "stop") {
				charbase.Stop(priority);
			}
			else {
				charbase.Play(n, priority);
			}
		}
	}
}
