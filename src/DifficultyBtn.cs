/*
 * Highlights the difficulty button that matches the shared static difficulty and sets that
 * difficulty on click. Awake saves the tween's own colours so they can be restored once the button
 * is selected again.
 */
using UnityEngine;

public class DifficultyBtn : MonoBehaviour {
	public int modeIdx;
	UISprite sprite;

	Color color;
	TweenColor tweenColor;
	
	Color from;
	Color to;


	//난이도는 이벤트 스타트를 마치고 다시 에피소드를 진입하기전까지 불변.
	public static int DifficultyLevel;

	void Awake(){
		sprite = gameObject.GetComponent<UISprite> ();
		color = sprite.color;
		tweenColor = gameObject.GetComponent<TweenColor> ();
		
		from = tweenColor.from;
		to = tweenColor.to;
	}
	
	void LateUpdate(){
		// An unselected button tweens from its base colour to itself, so it stays still.
		if (DifficultyLevel == modeIdx) {
			tweenColor.from = from;
			tweenColor.to = to;
		} else {
			tweenColor.from = color;
			tweenColor.to = color;
		}
	}

	public AudioClip clip;						// sound object
	public void Select(){

		NGUITools.PlaySound (clip);
		// Set before UpdateMission so the mission info reads the new difficulty.
		DifficultyLevel = modeIdx;
		
		TagMgr.MissionInfoCtl.UpdateMission ();
	}
}
