// Stand-in for NGUI's UIGrid and the UIBetterGrid variant: Reposition lays the active children out in a row or a
// column of fixed cells.
using System.Collections.Generic;
using UnityEngine;

public class UIGrid : MonoBehaviour
{
	public enum Arrangement { Horizontal, Vertical }

	public Arrangement arrangement;
	public float cellWidth = 200f;
	public float cellHeight = 200f;

	public void Reposition()
	{
		List<Transform> children = new List<Transform>();
		for (int i = 0; i < transform.childCount; i++)
		{
			Transform child = transform.GetChild(i);
			if (child.gameObject.activeSelf) children.Add(child);
		}
		Sort(children);
		for (int i = 0; i < children.Count; i++)
		{
			children[i].localPosition = arrangement == Arrangement.Horizontal ? new Vector3(i * cellWidth, 0f, 0f) : new Vector3(0f, -i * cellHeight, 0f);
		}
	}

	protected virtual void Sort(List<Transform> children) { }
}

public class UIBetterGrid : UIGrid
{
	bool mSortByName;

	public void SortAlphabetically()
	{
		mSortByName = true;
		Reposition();
	}

	public void SortBasedOnScrollMovement()
	{
		Reposition();
	}

	protected override void Sort(List<Transform> children)
	{
		if (mSortByName) children.Sort((a, b) => string.CompareOrdinal(a.name, b.name));
	}
}
