/*
 * On Awake, adds one grid child per entry in DynamicSpreeController's spree data. Each child comes
 * from the "DynamicSpreeItem" prefab in Resources and gets its data assigned, and the grid is then
 * laid out. DynamicSpreeController.instance must already exist when this Awake runs.
 */
using UnityEngine;

namespace UI{
public class GenerateDynamicSpreeItem : MonoBehaviour {

	public static GenerateDynamicSpreeItem instance;

	public UIGrid goGrid;

	void Awake () {
		instance = this; 
		GenerateSpreeItem();
	}

	void GenerateSpreeItem(){
		foreach(DynamicSpreeData data in DynamicSpreeController.instance.spreeDatas){
			GameObject itemResource = Resources.Load("DynamicSpreeItem") as GameObject;
		    // If the prefab cannot be loaded, no items are added but the grid is still
		    // repositioned. The prefab must carry a DynamicSpreeShow component.
		    if (itemResource != null)
			{
				GameObject go = NGUITools.AddChild(goGrid.gameObject, itemResource);
				DynamicSpreeShow show = go.GetComponent<DynamicSpreeShow>();
				show.Data = data;
			}
		}
		goGrid.Reposition();
	}

	public void GridRepostion(){
		goGrid.Reposition();
	}
}
}
