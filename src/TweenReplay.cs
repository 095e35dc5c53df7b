/*
 * On each enable, rewinds the tweener and either plays it forward or disables it.
 */
using UnityEngine;

public class TweenReplay : MonoBehaviour
{
	public UITweener tweener;
	public bool isStartPlay = true;
	
    void OnEnable()
	{
        tweener.ResetToBeginning();
		if(isStartPlay)
		{
			tweener.PlayForward();
		}
		else
		{
			tweener.enabled = false;	
		}
	}
}
