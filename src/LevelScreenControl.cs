/*
 * Drives a level-select screen. Awake reads the highest unlocked level for the current game mode
 * from PlayerPrefs and sets the page count. After a 0.1 s Invoke, it scrolls the horizontal bar to
 * that level's page. DragScrollFinish then follows the page as the user snaps between pages by
 * comparing the bar value with the last one stored in oldValue. Back, or holding Escape, loads the
 * Home scene.
 */
using UnityEngine;

public class LevelScreenControl : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		GameContext.isHome=false;
		// Subscribed here, so DragScrollFinish runs each time the centering component reports it
		// has finished.
		center.onFinished += DragScrollFinish;
	}
	
	void DragScrollFinish(){		
		float p= scrollViewLevelCollectItem.horizontalScrollBar.value;
		
		print("old value "+ oldValue);
		print("current value "+ p);
		// Each snap counts as one page: a larger bar value steps right, a smaller one steps left,
		// clamped to 1..maxPage; a snap back to the same value keeps the page.
		if(p > oldValue){
			if(curPage<maxPage){
				curPage++;
			}
		}else if(p < oldValue){
			if(curPage>1){
				curPage--;
			}
		}
		// Stored so the next snap is compared against this position rather than the previous one.
		oldValue=p;
		print("current page "+ curPage);
	}
	
	static LevelScreenControl ins;
	
	public int maxLevel;
	public UICenterOnChild center;
	public UIScrollView scrollViewLevelCollectItem;
	public UIScrollBar scrollBar;
	
	private  int maxPage;
	/// <summary>
	/// Pages count from 1; setValueBar and setValueBarLevelPuzzle may raise this before any drag.
	/// </summary>
	private  int curPage=1;
	private float oldValue;
	
	public static LevelScreenControl Instance{
		get{
			if(ins==null){
				// The first access searches the scene; if no instance exists ins stays null, so
				// every later access searches again.
				ins=FindObjectOfType<LevelScreenControl>();
			}
			return ins;
		}
	}
	
	void Awake(){
		// Rescue mode has 6 pages and other modes 17; below maxLevel 12 (the 13th level) the view stays on page 1.
		if (GameContext.game_mode == GameContext.GAME_MODE_RESUCE) {
						maxLevel = PlayerPrefs.GetInt (GameContext.strMaxLevelResuceUnlock);
						maxPage = 6;
						if (maxLevel >= 12) {
								Invoke ("setValueBar", 0.1f);
						}
				} else {
						maxLevel = PlayerPrefs.GetInt (GameContext.strMaxLevelPuzzleUnlock);
						maxPage = 17;
						if (maxLevel >= 12) {
								Invoke ("setValueBarLevelPuzzle", 0.1f);
						}
				}
		// Copies the unlocked level into shared GameContext state.
		GameContext.maxLevelUnlock=maxLevel;
	}
	
	/// <summary>
	/// Each band of 12 unlocked levels maps to one page and a fixed bar value. For example,
	/// maxLevel 30 falls in 24..35, giving page 3. Values above 72 match no band and leave the bar
	/// and curPage unchanged.
	/// </summary>
	void setValueBar(){
		if(maxLevel>=12 && maxLevel<24){
			scrollBar.value=0.2073417f;
			curPage=2;
		}else if(maxLevel>=24 && maxLevel<36){
			scrollBar.value=0.3992067f;
			curPage=3;
		}else if(maxLevel>=36 && maxLevel<48){
			scrollBar.value=0.5910716f;
			curPage=4;
		}else if(maxLevel>=48 && maxLevel<60){
			scrollBar.value=0.7829365f;
			curPage=5;
		}else if(maxLevel>=60 && maxLevel<=72){
			scrollBar.value=1f;
			curPage=6;
		}
		scrollViewLevelCollectItem.UpdatePosition();
		center.Recenter();
		// Read back after UpdatePosition and Recenter, so oldValue holds the final snapped
		// position instead of the preset.
		oldValue = scrollViewLevelCollectItem.horizontalScrollBar.value;
	}
	
	/// <summary>
	/// Same banding over 17 pages. For example, maxLevel 100 falls in 96..107, giving page 9.
	/// Values above 204 change nothing.
	/// </summary>
	void setValueBarLevelPuzzle(){
		if(maxLevel>=12 && maxLevel<24){
			scrollBar.value=0.06776865f;
			curPage=2;
		}else if(maxLevel>=24 && maxLevel<36){
			scrollBar.value=0.1294513f;
			curPage=3;
		}else if(maxLevel>=36 && maxLevel<48){
			scrollBar.value=0.1911341f;
			curPage=4;
		}else if(maxLevel>=48 && maxLevel<60){
			scrollBar.value=0.2528168f;
			curPage=5;
		}else if(maxLevel>=60 && maxLevel<72){
			scrollBar.value=0.3144995f;
			curPage=6;
		}else if(maxLevel>=72 && maxLevel<84){
			scrollBar.value=0.3761822f;
			curPage=7;
		}else if(maxLevel>=84 && maxLevel<96){
			scrollBar.value=0.4378649f;
			curPage=8;
		}else if(maxLevel>=96 && maxLevel<108){
			scrollBar.value=0.4995476f;
			curPage=9;
		}else if(maxLevel>=108 && maxLevel<120){
			scrollBar.value=0.5612302f;
			curPage=10;
		}else if(maxLevel>=120 && maxLevel<132){
			scrollBar.value=0.6229129f;
			curPage=11;
		}else if(maxLevel>=132 && maxLevel<144){
			scrollBar.value=0.6845956f;
			curPage=12;
		}else if(maxLevel>=144 && maxLevel<156){
			scrollBar.value=0.7462783f;
			curPage=13;
		}else if(maxLevel>=156 && maxLevel<168){
			scrollBar.value=0.807961f;
			curPage=14;
		}else if(maxLevel>=168 && maxLevel<180){
			scrollBar.value=0.8696438f;
			curPage=15;
		}else if(maxLevel>=180 && maxLevel<192){
			scrollBar.value=0.9313265f;
			curPage=16;
		}else if(maxLevel>=192 && maxLevel<=204){
			scrollBar.value=1f;
			curPage=17;
		}
		scrollViewLevelCollectItem.UpdatePosition();
		center.Recenter();
		oldValue = scrollViewLevelCollectItem.horizontalScrollBar.value;
	}
		
	public void Back(){
		Application.LoadLevel("Home");
	}

	// Update is called once per frame
	void Update () {
		// GetKey is true on every frame while the key is held, so Back can be called more than
		// once.
		if(Input.GetKey(KeyCode.Escape)){
			Back();
		}
	}
}
