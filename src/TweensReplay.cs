/*
 * On each enable, replaces the array with every tweener on this object, rewinds each and plays it
 * forward.
 */
using UnityEngine;

public class TweensReplay : MonoBehaviour
{
	public UITweener[] tweeners;
	
	void OnEnable()
	{
		tweeners = this.gameObject.GetComponents<UITweener>();
		for(int i=0;i<tweeners.Length;i++)
		{
	        tweeners[i].ResetToBeginning();
			tweeners[i].PlayForward();
		}
	}
}
