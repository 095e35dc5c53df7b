/*
 * Shows and hides tutorial steps set up in the inspector. ShowGuide points the NGUI camera's event
 * mask at GuideLayer, so only guide-layer objects take input. It then turns on every container of
 * the requested type and pushes each one onto a stack. CloseGuide pops the entries of the top
 * type, undoes their changes and restores MenuLayer. InitGuide has to run first, because it
 * creates the stack. Update keeps the top step's buttons on the guide layer every frame.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[System.Serializable]
public class GuideContainer
{
	public GuideType type;
	/// <summary>
	/// GuideItems are switched on with the step. ShowItems are drawn in front by depth, and
	/// ShowItems that are buttons also pulse and become clickable. HideItems are off while the step
	/// shows.
	/// </summary>
	public GameObject[] GuideItems;
	public GameObject[] ShowItems;
	public GameObject[] HideItems;
}

public class GuideShowController : MonoBehaviour {
	
	
	
	/// <summary>
	/// One entry per guide step; more than one entry with the same type are all shown, pushed and
	/// closed together.
	/// </summary>
	public GuideContainer[] Guides;
	public GameObject[] GuideChilds;
	
	private Stack<GuideContainer> GuideStack;
	// The widgets whose depth a shown guide raised, so that a close lowers only those.
	private List<UIWidget> boostedWidgets = new List<UIWidget>();
	
	public UICamera NGUICamera;
	public string GuideLayerName;
	public LayerMask GuideLayer;
	public string MenuLayerName;
	public LayerMask MenuLayer;
	
	public int BaseDepth = 100;
	
		// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Only the top step is checked. A button that other code moves off the guide layer is put
		// back on the next frame, so it stays clickable.
		if (GuideStack != null && GuideStack.Count > 0) {
			for(int i  = 0; i < GuideStack.Peek().ShowItems.Length; ++i) {
				if (GuideStack.Peek().ShowItems[i].GetComponent<UIButton>() != null && 
					GuideStack.Peek().ShowItems[i].layer != LayerMask.NameToLayer(GuideLayerName)) {
					GuideStack.Peek().ShowItems[i].layer = LayerMask.NameToLayer(GuideLayerName);
				}
			}
		}
	}
	
	public void InitGuide()
	{
		GuideStack = new Stack<GuideContainer>();
		for (int i=0;i<GuideChilds.Length;i++)
		{
			GuideChilds[i].SetActive(false);
		}
	}
	
	public void ShowGuide(GuideType type)
	{
		NGUICamera.eventReceiverMask = GuideLayer;
		// The event mask is changed even when the same type is already on top; the early return
		// then avoids pushing duplicate entries. A type with no container pushes nothing but still
		// sets isShowDialog.
		if (GuideStack.Count > 0 && GuideStack.Peek().type == type) {
			return;
		}
		for (int i=0;i<Guides.Length;i++)
		{
			if (Guides[i].type == type)
			{
				SetGuideActivity(Guides[i],true);
				GuideStack.Push(Guides[i]);
			}
		}
		GameData.isShowDialog = true;
	}
	
	public void CloseGuide()
	{
		NGUICamera.eventReceiverMask = MenuLayer;
		
		// Every entry that ShowGuide pushed for the step on top is closed.
		GuideType type = CurrentType();
		while(GuideStack.Count>0 && GuideStack.Peek().type == type)
		{
			SetGuideActivity(GuideStack.Peek(),false);
			GuideStack.Pop();
		}
		GameData.isShowDialog = false;
	}
	
	public GuideType CurrentType() {
		if (GuideStack != null && GuideStack.Count > 0) {
			return GuideStack.Peek().type;
		}
		return GuideType.NONE;
	}
	
	private void SetGuideActivity(GuideContainer guide, bool isActive)
	{
		for (int i=0;i<guide.GuideItems.Length;i++)
		{
			guide.GuideItems[i].SetActive(isActive);
		}
		
		
		for (int i=0;i<guide.ShowItems.Length;i++)
		{
			if (guide.ShowItems[i].GetComponent<UISprite>() !=null)
			{
				if (isActive)
				{
					// Only widgets below BaseDepth are raised and recorded. For example, depth 5
					// becomes 105, while a widget already at 120 is left alone. Because a close
					// lowers only recorded widgets, and removes them from the list, a depth is
					// never lowered twice or lowered when it was never raised.
					if (guide.ShowItems[i].GetComponent<UISprite>().depth < BaseDepth)
					{
						guide.ShowItems[i].GetComponent<UISprite>().depth = guide.ShowItems[i].GetComponent<UISprite>().depth + BaseDepth;
						boostedWidgets.Add(guide.ShowItems[i].GetComponent<UISprite>());
					}
				}
				else if (boostedWidgets.Remove(guide.ShowItems[i].GetComponent<UISprite>()))
				{
					guide.ShowItems[i].GetComponent<UISprite>().depth = guide.ShowItems[i].GetComponent<UISprite>().depth - BaseDepth;
				}
			}
			if (guide.ShowItems[i].GetComponent<UILabel>() !=null)
			{
				if (isActive)
				{
					if (guide.ShowItems[i].GetComponent<UILabel>().depth < BaseDepth)
					{
						guide.ShowItems[i].GetComponent<UILabel>().depth = guide.ShowItems[i].GetComponent<UILabel>().depth + BaseDepth;
						boostedWidgets.Add(guide.ShowItems[i].GetComponent<UILabel>());
					}
				}
				else if (boostedWidgets.Remove(guide.ShowItems[i].GetComponent<UILabel>()))
				{
					guide.ShowItems[i].GetComponent<UILabel>().depth = guide.ShowItems[i].GetComponent<UILabel>().depth - BaseDepth;
				}
			}
			
			if (guide.ShowItems[i].GetComponent<UIButton>() !=null)
			{
				// Stops this button's pulse only: other tweens (the top bar's counting) go on.
				iTween.Stop(guide.ShowItems[i]);
				if (guide.ShowItems[i].gameObject.transform.localScale != Vector3.one){
					guide.ShowItems[i].gameObject.transform.localScale = Vector3.one;
				}
				
				// Scale is reset both on show and on close. On show, the button pulses between 1
				// and 1.1 every 0.5 s. The pulse ignores time scale, so it still runs while the
				// game is paused.
				if (isActive)
				{
					
					NGUITools.SetLayer(guide.ShowItems[i], LayerMask.NameToLayer(GuideLayerName));
					iTween.ScaleTo(guide.ShowItems[i].gameObject,iTween.Hash("x",1.1f,
		                "y",1.1f,
		                "looptype","pingPong",
		                "time",0.5f,
		                "easetype","linear",
						"ignoretimescale",true));
				}
				else
				{
					NGUITools.SetLayer(guide.ShowItems[i], LayerMask.NameToLayer(MenuLayerName));
				}
			}
		}
		for (int i=0;i<guide.HideItems.Length;i++)
		{
			// CurrentType is read before the push in ShowGuide and before the pop in CloseGuide.
			// This branch therefore applies when a FINISH step is closing, so its HideItems stay
			// hidden, and when any step is shown on top of a FINISH step.
			if (CurrentType() == GuideType.FINISH) {
				guide.HideItems[i].SetActive(false);
				continue;
			}
			guide.HideItems[i].SetActive(!isActive);
		}
	}
	
}
