/*
 * Plays a 3-2-1-GO countdown by polling the selected level's CountDownTime each frame and
 * animating one sprite per step with iTween and NGUI alpha tweens. Each drop of the counter
 * stretches and fades the current number. The tween's oncomplete callback (TwoIn, OneIn or GoIn)
 * then swaps in the next sprite, so each swap happens only after the outgoing tween ends. After
 * GO, GoOut, HideGo and FinishCountDown chain through timed delays to fade it out and open the
 * play menu. InitCountDown resets every sprite and cancels pending invokes on Start and on each
 * enable, so a reused board starts clean.
 */
using UnityEngine;
using UI;

public class CountDownBoard : MonoBehaviour {

	public GameObject countDownOne;
	public GameObject countDownTwo;
	public GameObject countDownThree;
	public GameObject countDownGO;

	/// <summary>
	/// Last counter value seen. -1 means none yet, so the first 3 read after a reset counts as a
	/// change.
	/// </summary>
	private int m_countDownTime = -1;

	// Use this for initialization
	void Start () {
		InitCountDown();
	}

	void OnEnable()
	{
		InitCountDown();
	}
	
	// Update is called once per frame
	void Update () {
		// With no level selected there is nothing to count, and the stored value is left
		// untouched.
		if(GameData.selectedLevel == null)return;
		if(m_countDownTime != GameData.selectedLevel.CountDownTime){
			m_countDownTime = GameData.selectedLevel.CountDownTime;
			switch(m_countDownTime){
			case 3:
				// Stops running iTweens so leftovers from an earlier countdown don't fight the new
				// shake. Every tween here passes ignoretimescale, so the animation runs even while
				// Time.timeScale is zero.
				iTween.Stop();
				countDownThree.SetActive(true);
				iTween.ShakeScale(countDownThree, iTween.Hash("x", 4f, "y", 4f, "time", 0.2f, "ignoretimescale", true));
				SoundManager.instance.PlayCountDown();
				break;
			case 2:
				// oncomplete names a method on this object as a string, so renaming TwoIn, OneIn,
				// GoIn or GoOut silently breaks the chain.
				iTween.ScaleTo(countDownThree, iTween.Hash("x", 10f, "y", 1f, "easetype", "linear", "time", 0.2f, "oncomplete", "TwoIn", "oncompletetarget", gameObject, "ignoretimescale", true));
				TweenAlpha.Begin(countDownThree, 0.2f, 0f);
				break;
			case 1:
				iTween.ScaleTo(countDownTwo, iTween.Hash("x", 10f, "y", 1f, "easetype", "linear", "time", 0.2f, "oncomplete", "OneIn", "oncompletetarget", gameObject, "ignoretimescale", true));
				TweenAlpha.Begin(countDownTwo, 0.2f, 0f);
				break;
			case 0:
				iTween.ScaleTo(countDownOne, iTween.Hash("x", 10f, "y", 1f, "easetype", "linear", "time", 0.2f, "oncomplete", "GoIn", "oncompletetarget", gameObject, "ignoretimescale", true));
				TweenAlpha.Begin(countDownOne, 0.2f, 0f);
				break;
			}
		}
	}
	
	public void TwoIn(){
		countDownThree.SetActive(false);
		countDownTwo.SetActive(true);
		iTween.ShakeScale(countDownTwo, iTween.Hash("x", 4f, "y", 4f, "time", 0.2f, "ignoretimescale", true));
		SoundManager.instance.PlayCountDown();
	}

	public void OneIn(){
		countDownTwo.SetActive(false);
		countDownOne.SetActive(true);
		iTween.ShakeScale(countDownOne, iTween.Hash("x", 4f, "y", 4f, "time", 0.2f, "ignoretimescale", true));
		SoundManager.instance.PlayCountDown();
	}
	
	public void GoIn(){
		countDownOne.SetActive(false);
		countDownGO.SetActive(true);
        iTween.ShakeScale(countDownGO, iTween.Hash("x", 4f, "y", 4f, "time", 0.2f, "oncomplete", "GoOut", "oncompletetarget", gameObject, "ignoretimescale", true));
		SoundManager.instance.PlayCountDownGO();
	}
	
	public void GoOut(){
		// The stretch waits a one-second delay, and the Invoke below also waits one second, so the
		// fade in HideGo starts together with the stretch.
		iTween.ScaleTo(countDownGO, iTween.Hash("x", 10f, "y", 1f, "easetype", "linear", "delay", 1f, "time", 0.2f, "ignoretimescale", true));
		Invoke("HideGo", 1f);
	}

	public void HideGo(){
		TweenAlpha.Begin(countDownGO, 0.2f, 0f);
		// Waits out the 0.2 s fade before hiding GO and switching menus.
		Invoke("FinishCountDown", 0.2f);
	}
	
	public void FinishCountDown(){
        SoundManager.instance.PlayGameBackGroundMusic();
		countDownGO.SetActive(false);
		
		MenuRootController.instance.ClearMenu();

        //是否引导场景
        if (GameData.isInGuideScene)
        {
            MenuRootController.instance.ShowMenu(MenuType.BUTTON_PLAY);
            return;
        }
		
		// The guide scene and button mode both get the button menu; only the remaining case gets
		// the standard play menu.
		if(GameData.isButtonMode){
			MenuRootController.instance.ShowMenu(MenuType.BUTTON_PLAY);
		}else{
			MenuRootController.instance.ShowMenu(MenuType.PLAY);
		}
	}
	
	private void InitCountDown(){
		m_countDownTime = -1;
		
		countDownOne.transform.localScale = Vector3.one;
		// TweenAlpha.Begin leaves a TweenAlpha component on the sprite. Destroying it and
		// restoring alpha to 1 undoes the earlier fade before the sprite is reused.
		if(countDownOne.gameObject.GetComponent<TweenAlpha>() != null){
			Destroy(countDownOne.gameObject.GetComponent<TweenAlpha>());
		}
		countDownOne.GetComponent<UISprite>().alpha = 1f;
		countDownOne.SetActive(false);
		
		countDownTwo.transform.localScale = Vector3.one;
		if(countDownTwo.gameObject.GetComponent<TweenAlpha>() != null){
			Destroy(countDownTwo.gameObject.GetComponent<TweenAlpha>());
		}
		countDownTwo.GetComponent<UISprite>().alpha = 1f;
		countDownTwo.SetActive(false);
		
		countDownThree.transform.localScale = Vector3.one;
		if(countDownThree.gameObject.GetComponent<TweenAlpha>() != null){
			Destroy(countDownThree.gameObject.GetComponent<TweenAlpha>());
		}
		countDownThree.GetComponent<UISprite>().alpha = 1f;
		countDownThree.SetActive(false);
		
		countDownGO.transform.localScale = Vector3.one;
		if(countDownGO.gameObject.GetComponent<TweenAlpha>() != null){
			Destroy(countDownGO.gameObject.GetComponent<TweenAlpha>());
		}
		countDownGO.GetComponent<UISprite>().alpha = 1f;
		countDownGO.SetActive(false);

		// Cancels a fade or menu switch still pending from an interrupted countdown, so it can't
		// fire during the new one.
		if(IsInvoking("HideGo")){
			CancelInvoke("HideGo");
		}
		if(IsInvoking("FinishCountDown")){
			CancelInvoke("FinishCountDown");
		}
	}
}
